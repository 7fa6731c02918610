/*
 * Picks the command to run at run time through CommandGetter. The getter is called anew in
 * DoExecute and again in GetUndoHandling.
 */
using System;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public class ConditionalCommand : CommandBase<IActionContext>
    {
        //-----------------------------------------------------------------------
        public Func<IActionContext, IGenericCommand> CommandGetter { get; set; }

        //-----------------------------------------------------------------------
        public ConditionalCommand(Func<IActionContext, IGenericCommand> commandGetter)
        {
            this.CommandGetter = commandGetter;
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(IActionContext context, object data, bool really)
        {
            var command = this.CommandGetter(context);

            // The chosen command is first probed. Only if it reports it can run, and really is
            // true, does ExecuteAndUpdate run it, which applies that command's own undo handling
            // and keyboard update.
            var ret = command.TryDoExecute(context, data, false);

            if(ret && really)
            {
                command.ExecuteAndUpdate(context, data);
            }

            return ret;
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            // Calls the getter again, so a getter that changes its answer can give undo handling
            // for a different command than the one executed.
            return this.CommandGetter(target).GetUndoHandling(target);
        }
    }
}
