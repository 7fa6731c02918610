/*
 * Settings row for a floating-point value. The label is paired with a decimal text input that is
 * bound to a generic property built from the given getter and setter. The input is also given
 * GetDecimalPlaces, which defaults to 5. The pair uses the standard settings padding.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public class DoubleSettingsListItem : GenericPropertySettingsListItem<double>
    {
        public DoubleSettingsListItem(Func<double> getter, Action<double> setter, string text, int getDecimalPlaces = 5)
            : base(getter, setter, text)
        {
            GetDecimalPlaces = getDecimalPlaces;
            // value is assigned here from the same getter and setter that were passed to the base
            // constructor.
            value = new Commands.GenericProperties.GenericProperty<double>(getter, setter);
        }

        public int GetDecimalPlaces { get; set; }

        public override IElement CreateElement()
        {
            var textElement = SettingsTextFactory.SettingsPieceElement(this);

            var genericProperty = GetGenericProperty();
            var getDecimalPlaces = GetDecimalPlaces;
            var doubleInputElement = new GenericPropertyDoubleInputElement(genericProperty, getDecimalPlaces)
            {
                TextInputType = TextInputType.Decimal
                
            };

            return new FixedWidthElementPair(textElement,doubleInputElement)
            {
                Padding = SettingsElementDefaults.SettingsElementPadding
            };

        }
    }

}
