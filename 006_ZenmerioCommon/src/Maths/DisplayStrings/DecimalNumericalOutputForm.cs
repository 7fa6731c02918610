/*
 * A plain decimal form: it keeps the base DisplayString and is saved as "Decimal".
 */
namespace Zenmerio.Common.Maths.DisplayStrings
{
    public class DecimalNumericalOutputForm : NumericalOutputForm
    {
        public override string GetEncoding()
        {
            return "Decimal";
        }
    }
}
