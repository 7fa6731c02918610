/*
 * Exposes a two-argument derivative function in which the second argument names the variable, and
 * differentiates the first argument only when that second argument is a variable wrapper.
 */
namespace Zenmerio.Calculator.Core.Functions
{
    using Zenmerio.Calculator.Core.Expressions.Parser;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

    internal class GenericDerivative : WrapperFunction
    {
        public GenericDerivative()
        {
        }

        public override int MinimumNumberOfArguments
        {
            get
            {
                return 2;
            }
        }

        public override string FunctionName
        {
            get
            {
                return "Derivative";
            }
        }

        public override string GetParserName()
        {
            return "Derivative";
        }

        /// <summary>
        /// When y is a variable, x is differentiated by y's name with false as the flag; any other
        /// kind of y is handed unchanged to the base class's F2.
        /// </summary>
        public override IWrapper F2(IEvaluationParameter parameter, IWrapper x, IWrapper y)
        {
            if (y is VariableWrapper yVariableWrapper)
            {
                var variableName = yVariableWrapper.GetName();

                var returnValue = x.Derivative(variableName, false);

                return returnValue;
            }
            else
            {
                return base.F2(parameter, x, y);
            }
        }
    }
}
