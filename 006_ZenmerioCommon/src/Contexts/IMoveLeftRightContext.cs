/*
 * Action context that can move horizontally, with a negative amount meaning left.
 */
using Zenmerio.Common.Commands;

namespace Zenmerio.Common.Contexts
{
    public interface IMoveLeftRightContext : IActionContext
    {
        bool MoveHorizontal (double negativeIsLeft, bool big, bool really);
    }
}
