/*
 * Command whose execution takes a detailed subtype of its public context.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public interface ICommandDetails<TPublic, TDetail> : ICommand<TPublic> 
        where TPublic : IActionContext
        where TDetail : TPublic
    {
        bool DoExecute(TDetail context, object data, bool really);
    }
}
