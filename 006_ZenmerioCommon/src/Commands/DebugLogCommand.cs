/*
 * When really is true and the context is a screen context, writes that screen's content element to
 * the debug log. It reports true for every context, including ones where nothing is logged, and
 * records no undo.
 */
using Zenmerio.Common.Contexts;

using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Commands
{
    internal class DebugLogCommand : CommandBase<IActionContext>
    {
        //-----------------------------------------------------------------------
        public override bool DoExecute(IActionContext context, object data, bool really)
        {
            if(context is IScreenContext screenContext)
            {
                if(really)
                {
                    screenContext.GetContentElement().DebugLog();
                }
            }

            return true;
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
