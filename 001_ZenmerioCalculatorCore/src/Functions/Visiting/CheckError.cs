/*
 * Tests whether an error value's message contains given text and returns a boolean wrapper,
 * raising no error of its own. The two-argument form checks one substring, and the three-argument
 * form requires both. Any other kinds of input simply give false.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class CheckError: UnwrappingFunction
    {
        public override IWrapper F2(IEvaluationParameter ignored, IWrapper xWrapper, IWrapper yWrapper)
        {
            var result = false;
            if (xWrapper.IsError() && yWrapper.IsString() && xWrapper.IsError())
            {
                var x = xWrapper.StringPayload;
                var y = yWrapper.StringPayload;
                // Only presence is tested; the match position itself is discarded.
                result = x.IndexOfInvariant(y) != -1;
            }
            return new BoolWrapper(result);
        }

        public override int MinimumNumberOfArguments => 2;
        
        public override IWrapper F3(IEvaluationParameter ignored, IWrapper xWrapper, IWrapper yWrapper, IWrapper zWrapper)
        {
            var result = false;
            if (xWrapper.IsError() && yWrapper.IsString() && zWrapper.IsString())
            {
                var x = xWrapper.StringPayload;
                var y = yWrapper.StringPayload;
                var z = zWrapper.StringPayload;

                var yi = x.IndexOfInvariant(y);
                var zi = x.IndexOfInvariant(z);
                // Positions are found independently, so the two texts may overlap or appear in
                // either order.
                result = yi != -1 && zi != -1;
            }
            return new BoolWrapper(result);
        }

        public override string FunctionName => "check error message";
        public override string GetParserName()
        {
            return "CheckError";
        }
    }
}
