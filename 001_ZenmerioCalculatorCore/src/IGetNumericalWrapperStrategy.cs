/*
 * Assembly-internal contract for supplying a NumericalWrapperStrategy to its callers.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core
{
    interface IGetNumericalWrapperStrategy
    {
        NumericalWrapperStrategy GetNumericalWrapperStrategy();
    }
}
