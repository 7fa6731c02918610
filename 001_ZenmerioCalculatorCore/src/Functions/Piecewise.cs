using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions
{
    /// <summary>
    /// If the value of the variable is at most the first input, then
    /// return the second input, otherwise return the third input.
    /// Returns the first input if it is an error.
    ///
    /// This is a crude implementation of a Heaviside step function.
    /// </summary>
    internal class Piecewise : WrapperFunction
    {
        public override IWrapper F3(IEvaluationParameter parameter, IWrapper x, IWrapper y, IWrapper z)
        {
            if (x.IsError())
            {
                return x;
            }

            // Needs exactly one variable, because the threshold is compared against that
            // variable's value.
            if (parameter.NVariables == 0)
            {
                return new ErrorWrapper("Piecewise is meaningless without variables");
            }

            if (parameter.NVariables >= 2)
            {
                return new ErrorWrapper("I don't know with respect to which variable to evaluate piecewise.");
            }

            var realValue = parameter.GetAnyValue();

            if (realValue.IsError())
            {
                return realValue;
            }

            double realAsDouble = realValue.DoublePayload;

            if (double.IsNaN(realAsDouble))
            {
                return new ErrorWrapper("Variable is undefined.");
            }

            var cValue = x;

            // A threshold that is not real shows up as a NaN payload and is rejected.
            double cDouble = cValue.DoublePayload;

            if (double.IsNaN(cDouble))
            {
                return new ErrorWrapper("First input to piecewise must be a real number.");
            }


            // The comparison is inclusive, so a value equal to the threshold takes the second
            // input. With threshold 2, the value 2 returns y and the value 2.1 returns z.
            if (realAsDouble <= cDouble)
            {
                return y;
            }
            return z;



        }

        public override string FunctionName => "Piecewise";
        public override string GetParserName() => "Piecewise";

        public override int MinimumNumberOfArguments => 3;
    }
}
