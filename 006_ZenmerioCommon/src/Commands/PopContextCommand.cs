/*
 * Pops the screen context when really is true. It reports true for any IActionScreenContext and
 * records no undo.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public class PopContextCommand : CommandBase<IActionScreenContext>
    {
        //-----------------------------------------------------------------------
        public override bool DoExecute(IActionScreenContext context, object data, bool really)
        {
            if(really)
            {
                // The false argument is passed unchanged to Pop.
                context.Pop(false);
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
