/*
 * Computes the symbolic derivative of a wrapper tree with respect to one named variable and
 * returns a new wrapper. Numeric constants give zero, the chosen variable gives one, and errors
 * pass through unchanged. Function nodes are differentiated by the chain rule, and any other kind
 * yields an error wrapper that names its type.
 */
using System.Linq;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class DerivativeVisitor : WrapperWrapperVisitor
    {
        /// <summary>
        /// This is the variable to differentiate by. The parameterless constructor leaves it null,
        /// so a variable then matches only if its own name is also null.
        /// </summary>
        private string _wrtVariableName;

        public DerivativeVisitor(string wrtVariableName)
        {
            _wrtVariableName = wrtVariableName;
        }

        public DerivativeVisitor() : this(null)
        {
        }

        /// <summary>
        /// Reached for kinds that have no override here, such as lists, strings or booleans. The
        /// message uses the lower-cased type name.
        /// </summary>
        public override IWrapper DefaultVisit(IWrapper wrapper)
        {
            var typeName = wrapper.GetWrapperType(false)
                .GetName();
            return Wrappers.Error(
                $"Derivative has not been implemented on {typeName.ToLowerInvariant()}");
        }

        /// <summary>
        /// A variable differentiates to 1 when it is the variable named in the constructor and to 0
        /// otherwise.
        /// </summary>
        public override IWrapper Visit(VariableWrapper wrapper)
        {
            var deriv = wrapper.GetName() == _wrtVariableName ? 1d : 0d;
            return Wrappers.Double(deriv);
        }

        public override IWrapper Visit(DoubleWrapper wrapper)
        {
            return Wrappers.Zero;
        }

        public override IWrapper Visit(ComplexWrapper wrapper)
        {
            return Wrappers.Zero;
        }

        public override IWrapper Visit(BigIntegerWrapper wrapper)
        {
            return Wrappers.Zero;
        }

        public override IWrapper Visit(SigFigDoubleWrapper wrapper)
        {
            return Wrappers.Zero;
        }

        /// <summary>
        /// Returning the error itself lets an earlier failure surface instead of being replaced by
        /// a new message.
        /// </summary>
        public override IWrapper Visit(ErrorWrapper wrapper)
        {
            return wrapper;
        }

        public override IWrapper Visit(FractionWrapper wrapper)
        {
            return Wrappers.Zero;
        }

        /// <summary>
        /// Applies the chain rule by summing d(arg_i)/dvar times the function's partial derivative
        /// in argument i, over all arguments. For f(x, 5) by x, argument 0 contributes 1 times the
        /// partial in argument 0. Argument 1 is skipped because its derivative is zero.
        /// </summary>
        public override IWrapper Visit(FunctionWrapper wrapper)
        {
            IWrapper ret = null;
            var args = wrapper.GetPayload().Arguments;
            var len = args.Count;
            for (int i = 0; i < len; i++)
            {
                IWrapper arg = args[i].Accept(this);
                // Testing the argument's derivative first means partials are only computed for
                // terms that can be nonzero, and zero terms never enter the sum.
                if (arg.IsIdenticallyZero()) continue;
                IWrapper g = wrapper.PartialDerivative(i ,args);
                if (g.IsIdenticallyZero()) continue;
                var next = WrapperMath.Times(arg, g);
                // The first nonzero term stands alone, and each later term is folded into a nested
                // sum.
                ret = ret != null
                    ? FunctionWrappers.Sum(ret, next)
                    : next;
            }

            // When no term is nonzero, including a function with no arguments, the result is zero.
            return ret ?? Wrappers.Zero;
        }
    }
}
