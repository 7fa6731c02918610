/*
 * The non-generic counterpart of the generic no-op, fixed to IActionContext. It always reports
 * false and records no undo.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    class NoOpCommand : CommandBase<IActionContext>
    {
        //-----------------------------------------------------------------------
        public NoOpCommand()
        {
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(IActionContext context, object data, bool really)
        {
            return false;
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
