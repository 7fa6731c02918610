/*
 * A command that, when run for real on a context that is also an IScreenContext, makes the
 * screen's content element write its debug log; it registers no undo step.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Commands
{
    public class DebugLogCommand : CommandBase<IActionContext>
    {
        public DebugLogCommand()
        {
        }

        public override bool DoExecute(IActionContext context, object data, bool really)
        {
            // When really is false the command only reports that it can run, so nothing is logged.
            // Contexts that are not screens also return true, with no effect.
            if (!really)
            {
                return true;
            }
            var screen = context as IScreenContext;
            if (screen != null)
            {
                var content = screen.GetContentElement();
                content.DebugLog();
            }
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
