/*
 * A settings list row that edits a nullable double by pairing a label with a decimal text input
 * bound through the given getter and setter.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System;

namespace Zenmerio.Calculator.Core.SettingsUI {
    public class DoubleQSettingsListItem : GenericPropertySettingsListItem<double?> {

        public DoubleQSettingsListItem(Func<double?> getter, Action<double?> setter, string text, int getDecimalPlaces = 5) : base(getter, setter, text) {
            this.GetDecimalPlaces = getDecimalPlaces;

            // The getter and setter go to the base and are also wrapped here in a property kept in
            // value.
            this.value = new GenericProperty<double?>(getter, setter);
        }

        public int GetDecimalPlaces { get; set; }

        public override IElement CreateElement() {
            TextElement leftElement = this.SettingsTextFactory.SettingsPieceElement(this);
            GenericProperty<double?> genericProperty = this.GetGenericProperty();

            int decimalPlaces = this.GetDecimalPlaces;
            // The input reads and writes through the same property, showing GetDecimalPlaces
            // decimals and empty text for null.
            CommandLinkDoubleQInputElement textInputElement = new CommandLinkDoubleQInputElement(genericProperty, decimalPlaces);

            textInputElement.TextInputType = TextInputType.Decimal;

            return new FixedWidthElementPair(leftElement, textInputElement) {
                Padding = SettingsElementDefaults.SettingsElementPadding,
            };
        }

    }
}
