/*
 * Closes an ICloseOKContext with its OK path when really is true. It reports success either way
 * and records no undo.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    internal class CloseOKCommand : CommandBase<ICloseOKContext>
    {
        //-----------------------------------------------------------------------
        public CloseOKCommand()
        {
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(ICloseOKContext context, object data, bool really)
        {
            if(really)
            {
                context.CloseOK();
            }
            // True even when probing, so any ICloseOKContext counts as able to close.
            return true;
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
