/*
 * Settings row for a true/false value. It pairs the row's label text with a toggle bound to the
 * row's generic property, in a fixed-width pair with the standard settings padding.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public class BooleanSettingsListItem : GenericPropertySettingsListItem<bool>
    {
        public BooleanSettingsListItem(Func<bool> getter, Action<bool> setter, string text)
            : base(getter, setter, text)
        {
        }
        public override IElement CreateElement()
        {
            var textElement = SettingsTextFactory.SettingsPieceElement(this);

            var genericProperty = GetGenericProperty();

            var toggleElement = new GenericPropertyToggleElement(genericProperty);

            return new FixedWidthElementPair(textElement,toggleElement)
            {
                Padding = SettingsElementDefaults.SettingsElementPadding
            };

        }
    }

}
