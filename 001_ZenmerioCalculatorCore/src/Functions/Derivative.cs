/*
 * Exposes differentiation with respect to one fixed variable as a one-argument calculator function
 * that hands its argument to the wrapper's own Derivative method.
 */
namespace Zenmerio.Calculator.Core.Functions
{
    using Zenmerio.Calculator.Core.Expressions.Parser;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

    internal class Derivative : WrapperFunction
    {
        public string VariableName { get; set; }

        public Derivative(string variableName)
        {
            this.VariableName = variableName;
        }

        public override int MinimumNumberOfArguments
        {
            get
            {
                return 1;
            }
        }

        public override string FunctionName
        {
            get
            {
                return "Derivative with respect to " + this.VariableName;
            }
        }

        /// <summary>
        /// The parser token is built from the variable, so an instance made with "x" is parsed as
        /// "d/dx".
        /// </summary>
        public override string GetParserName()
        {
            return "d/d" + this.VariableName; 
        }

        /// <summary>
        /// Passes true as the second flag, where GenericDerivative passes false for the same call.
        /// </summary>
        public override IWrapper F1(IEvaluationParameter parameter, IWrapper x)
        {
            var returnValue = x.Derivative(this.VariableName, true);

            return returnValue;
        }
    }
}
