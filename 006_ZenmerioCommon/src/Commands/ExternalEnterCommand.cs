/*
 * Forwards to whatever command the context gives for the Enter key, both for execution (probes
 * included) and for undo handling. The context is asked again on each call.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public class ExternalEnterCommand : CommandBase<IActionContext>
    {
        //-----------------------------------------------------------------------
        public ExternalEnterCommand()
        {
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(IActionContext context, object data, bool really)
        {
            return context.GetEnterKeypressCommand().TryDoExecute(context, data, really);
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return target.GetEnterKeypressCommand().GetUndoHandling(target);
        }
    }
}
