/*
 * Chooses between two commands by probing them against the target. First is chosen if it reports
 * it can run, otherwise Second, otherwise a no-op. The inherited DoExecute and GetUndoHandling
 * then use whichever was chosen.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public class CommandPair<T> : IndirectCommand<T>
        where T : class, IActionContext
    {
        //-----------------------------------------------------------------------
        public ICommandDetails<IActionContext, T> First { get; set; }
        public ICommandDetails<IActionContext, T> Second { get; set; }
        //-----------------------------------------------------------------------
        //-----------------------------------------------------------------------
        public override ICommandDetails<IActionContext, T> GetCommand(T target)
        {
            ICommandDetails<IActionContext, T> ret = this.First;
            var second = this.Second;

            // Probing passes really false and null data, so the choice does not depend on the data
            // later given to the real execution.
            if(ret.TryDoExecute(target, null, false))
            {
                //nothing
            }
            else if(second.TryDoExecute(target, null, false))
            {
                ret = second;
            }
            else
            {
                // The no-op's DoExecute returns false, so the pair reports false when neither
                // command applies.
                ret = CommonCommands.NoOp<T>();
            }

            return ret;
        }

        //-----------------------------------------------------------------------
        public CommandPair(ICommandDetails<IActionContext, T> first, ICommandDetails<IActionContext, T> second)
        {
            this.First = first;
            this.Second = second;
        }
    }
}
