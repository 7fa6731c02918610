/*
 * Supplies the action context associated with the implementer.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
    public interface IGetActionContext
    {
        IActionContext GetActionContext();
    }
}
