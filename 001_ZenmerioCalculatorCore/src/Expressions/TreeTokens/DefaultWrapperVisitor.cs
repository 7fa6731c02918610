/*
 * Base for typed visitors over wrapper values. Every concrete wrapper kind has a virtual Visit
 * overload, and each of these forwards to the abstract DefaultVisit. A subclass therefore
 * implements DefaultVisit as its fallback and overrides only the kinds it treats specially. In
 * this namespace the result type is either a transformed wrapper or, for the negation simplifier,
 * a pair of a value and a count.
 */
using System.Numerics;
using Antlr4.Runtime.Misc;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal abstract class DefaultWrapperVisitor<T> : ITypedWrapperVisitor<T>
    {
        /// <summary>
        /// This is the result for every kind a subclass leaves unoverridden. In the derivative
        /// visitor it is an error wrapper, and in WrapperWrapperVisitor it is the wrapper itself.
        /// </summary>
        public abstract T DefaultVisit(IWrapper wrapper);

        public virtual T Visit(ErrorWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(VariableWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(SigFigDoubleWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(StringWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(NullWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(BigIntegerWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(FunctionWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(UnivariateDistributionWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(FractionWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(ListWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(DoubleWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(ComplexWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }

        public virtual T Visit(BoolWrapper wrapper)
        {
            return DefaultVisit(wrapper);
        }
    }
}
