/*
 * Binds a text input to a double-valued generic property. The displayed text is formatted from the
 * property's value to the configured number of decimal places. Edited text is parsed back into the
 * property, and the display is then refreshed from the model.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class GenericPropertyDoubleInputElement : TextInputElement
    {
        public GenericPropertyDoubleInputElement( GenericProperty<double> property, int getDigits = 5 )
            : base()
        {
            // Both properties are set before GetTextFromModel runs, because it reads both of them.
            this.GetDecimalPlaces = getDigits;
            this.CommandLink = property;
            this.GetTextFromModel();
        }

        public GenericProperty<double> CommandLink
        {
            get;
            set;
        }

        public int GetDecimalPlaces
        {
            get;
            set;
        }

        public override void GetTextFromModel()
        {
            var cm = this.CommandLink;
            var value = cm.Value;
            var digits = GetDecimalPlaces;

            var textVal = NumberFormatAdditions.DisplayString( value, digits, 100, false, false );

            this.Text = textVal;
        }

        public override bool SendTextToModel( string text )
        {
            double result;
            var parseWorked = double.TryParse( text, out result );
            if( parseWorked )
            {
                var cm = this.CommandLink;

                cm.Value = result;
            }

            // The refresh runs whether or not the parse worked. Rejected text is replaced by the
            // current value, and accepted text by its formatted form.
            GetTextFromModel();
            return parseWorked;
        }

    }
}
