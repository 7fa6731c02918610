/*
 * Text-only settings row whose look depends on its row type. CreateElement uses the section-title
 * factory for SectionTitle and the plain text factory for Plain. Any other type throws when the
 * element is built, not when the row is constructed.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public class TextSettingsListItem : AbstractTextListItem
    {

        /// <summary>
        /// The row type is stored unchecked here, and because the property has a setter it can be
        /// changed before CreateElement runs.
        /// </summary>
        public TextSettingsListItem(string text, TextSettingsListItemType rowType) : base(text) 
        {
            TextSettingsListItemType = rowType;
        }

        public TextSettingsListItemType TextSettingsListItemType { get; set; }

        public override IElement CreateElement()
        {
            IElement element;
            switch (TextSettingsListItemType) 
            {
                case TextSettingsListItemType.SectionTitle:
                    element = SettingsSectionTitleFactory.SettingsElement(this);
                    break;
                case TextSettingsListItemType.Plain:
                    element = SettingsTextFactory.SettingsElement(this);
                    break;
                // An unsupported row type surfaces only here, as an InvalidOperationException.
                default:
                    throw new System.InvalidOperationException("Unsupported row type.");
            }
            return element;
        }     

    }
}
