/*
 * Settings row for an integer value. The label is paired with an integer text input bound to a
 * generic property over the given getter and setter. CanBeNegative, true by default, chooses
 * between the DecimalWithNegative and Decimal input types.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public class IntegerSettingsListItem : GenericPropertySettingsListItem<int>
    {
        public IntegerSettingsListItem(Func<int> getter, Action<int> setter, string text)
            : base(getter, setter, text)
        {
            value = new Commands.GenericProperties.GenericProperty<int>(getter, setter);
            CanBeNegative = true;
        }

        public bool CanBeNegative { get; set; }

        public bool UseList { get; set; }

        public override IElement CreateElement()
        {
            var textElement = SettingsTextFactory.SettingsPieceElement(this);

            var genericProperty = GetGenericProperty();
            var integerInputElement = new CommandLinkIntegerInputElement(genericProperty);

            var canBeNegative = CanBeNegative;

            // Set CanBeNegative before CreateElement runs. Elements already built keep the input
            // type they were created with.
            integerInputElement.TextInputType = canBeNegative ? TextInputType.DecimalWithNegative : TextInputType.Decimal;

            return new FixedWidthElementPair(textElement, integerInputElement)
            {
                Padding = SettingsElementDefaults.SettingsElementPadding
            };
        }
    }

}
