/*
 * Edits a nullable double property as text, shown as an empty string for null and otherwise
 * rounded to a set number of decimal places.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;

using System.Drawing;
using Zenmerio.Common;

using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.GenericProperties;


namespace Zenmerio.Calculator.Core.Graphics {
    public class CommandLinkDoubleQInputElement : TextInputElement {

        /// <summary>
        /// The base receives null; CommandLink and the decimal count are set before
        /// UpdateContentFromModel, which reads both to fill in the first text.
        /// </summary>
        public CommandLinkDoubleQInputElement(GenericProperty<double?> link, int getDigits = 5) : base(null) {
            this.GetDecimalPlaces = getDigits;
            CommandLink = link;
            this.UpdateContentFromModel();
        }

        public GenericProperty<double?> CommandLink { get; set; }

        public int GetDecimalPlaces { get; set; }

        public override bool UpdateContentFromModel() {
            var commandLink = this.CommandLink;

            var value = commandLink.Value;

            if (value == null) {
                return SetText(string.Empty);
            } else {
                double doub = value.Value;

                int decimalPlaces = GetDecimalPlaces;
                string displayString = doub.DisplayString(decimalPlaces);

                return SetText(displayString);
            }
        }

        protected override bool SendTextToModelImplementation(string text) {
            double? maybeValue;
            bool succeeded;

            // Empty text sets the property to null and counts as success; other text must parse as
            // a double in the current culture, so input like abc returns false and leaves the
            // stored value unchanged.
            if (text == string.Empty) {
                maybeValue = null;
                succeeded = true;
            } else {
                succeeded = double.TryParse(text, out double value);
                maybeValue = value;
            }

            if (succeeded) {
                var commandLink = this.CommandLink;

                commandLink.Value = maybeValue;
            }

            // TextInputElement.SendTextToModel reloads the text even when parsing fails, so
            // rejected input is replaced by the stored value, formatted to GetDecimalPlaces.
            return succeeded;
        }
    }
}
