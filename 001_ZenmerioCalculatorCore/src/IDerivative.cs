/*
 * Contract for partial derivatives by argument index over wrapped arguments, and for a derivative
 * from one wrapper.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    public interface IDerivative
    {
        IWrapper PartialDerivativeInternal(int argumentIndex, ListWrapper wrappedArgs);
        IWrapper Derivative(IWrapper arg);
    }
}
