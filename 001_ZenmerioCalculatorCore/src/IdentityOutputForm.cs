/*
 * Output form that leaves a result unchanged and only supplies its display and parser names.
 */
using Zenmerio.Calculator.Core.Functions;

namespace Zenmerio.Calculator.Core
{
    internal class IdentityOutputForm : OutputFormFunction
    {
        public IdentityOutputForm()
            : base(true) {}
        public override string FunctionName
        {
            get { return "Identity output form"; }
        }

        public override string GetParserName()
        {
            return "IdentityOutputForm";
        }
    }
}
