/*
 * Internal numeric wrapper that can report whether it holds NaN.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal interface INumericWrapper : IWrapper
    {
        bool IsNaN();
    }
}
