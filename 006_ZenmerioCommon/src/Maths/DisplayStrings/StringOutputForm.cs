/*
 * Output form whose encoding is "String"; GetEncoding is its only override.
 */
using System;

namespace Zenmerio.Common.Maths.DisplayStrings
{
    public class StringOutputForm : NumericalOutputForm
    {
        public StringOutputForm() : base() { }

        public override string GetEncoding()
        {
            return "String";
        }
    }
}
