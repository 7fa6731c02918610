/*
 * Selects the list item at a fixed index in the screen's list view model.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Commands
{
    public class SelectItemCommand : CommandBase<IActionListScreenContext>
    {
        //-----------------------------------------------------------------------
        public int ItemIndex { get; set; }
        //-----------------------------------------------------------------------
        //-----------------------------------------------------------------------
        public SelectItemCommand(int index)
        {
            this.ItemIndex = index;
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(IActionListScreenContext context, object data, bool really)
        {
            var index = this.ItemIndex;
            var ret = false;
            var model = context.GetListViewModel();
            // Only an index below the model's count applies. With Count 3, index 2 is selected and
            // index 3 reports false without selecting.
            if(model.Count > index)
            {
                // A probe with really false reports availability without changing the selection.
                if(really)
                {
                    model.SelectItem(index);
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
