using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Common
{
    public interface IGetActionContext
    {
        /// <summary>
        /// Gives the action context that receives commands for this object.
        /// </summary>
        IActionContext GetActionContext();
    }
}
