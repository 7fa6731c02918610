/*
 * Starts the interrupt timer on a ButtonElement. The button comes from the execution data, not
 * from the context.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Commands
{
    public class StartInterruptTimerCommand : CommandBase<IActionContext>
    {
        //-----------------------------------------------------------------------
        public StartInterruptTimerCommand()
        {
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(IActionContext context, object data, bool really)
        {
            var ret = false;
            var button = data as ButtonElement;
            // Data that is null or not a ButtonElement gives false, so a probe without a button
            // reports the command as unavailable.
            if(CommonDebug.ReturningNullCheck(button))
            {
                if(really)
                {
                    button.StartInterruptTimer();
                }
                ret = true;
            }

            return ret;
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
