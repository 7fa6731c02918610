/*
 * Empty class with only a parameterless constructor; it holds no state or behaviour.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core
{
    internal class ListListStrategyWrapMatrixFunction
    {
        public ListListStrategyWrapMatrixFunction()
        {

        }
    }
}
