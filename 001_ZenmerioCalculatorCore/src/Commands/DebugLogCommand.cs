using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
    /// <summary>
    /// Writes the current screen's content layout to the debug log; other contexts are ignored.
    /// </summary>
    public class DebugLogCommand : CommandBase<IActionContext>
    {
        public DebugLogCommand()
        {
        }

        protected override void Execute(IActionContext context, object data)
        {
            var screen = context as IScreenContext;
            if (screen != null)
            {
                var content = screen.GetContentElement();
                content.DebugLog();
            }
        }

        /// <summary>
        /// Logging changes no state, so there is nothing to undo.
        /// </summary>
        public override void UndoImplementation(IActionContext context, object data = null)
        {
        }
    }
}
