/*
 * Concatenates two string arguments into a new string wrapper. It overrides only F2, so other
 * argument counts fall to the base class error handling.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class StringConcat : WrapperFunction
    {
        protected override string DefaultErrorMessage()
        {
            return "Concatenate requires two string inputs";
        }
        public override int MinimumNumberOfArguments => 2;

        public override IWrapper F2(IEvaluationParameter parameter, IWrapper x, IWrapper y)
        {
            IWrapper result = null;
            string a = x.StringPayload;
            string b = y.StringPayload;
            // A null payload on either side gives the error wrapper with the default message
            // instead of a concatenation. For example, "ab" and "cd" give "abcd".
            if (a == null || b == null)
            {
                result = new ErrorWrapper(DefaultErrorMessage());
            }
            else
            {
                result= new StringWrapper(a + b, false);
            }
            return result;
        }

        public override string FunctionName => "string concatenate";
        public override string GetParserName()
        {
            return "Concat";
        }
    }
}
