using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Common.Contexts
{
    public interface IMoveLeftRightContext : IActionContext
    {
        /// <summary>
        /// big selects a larger step; really false only tests whether the move can happen.
        /// </summary>
        bool MoveHorizontal (double negativeIsLeft, bool big, bool really);
    }
}
