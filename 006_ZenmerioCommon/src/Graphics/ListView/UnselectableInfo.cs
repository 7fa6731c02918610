/*
 * Marks a row as unselectable: CanSelect returns false and the selection visibility is None.
 */
namespace Zenmerio.Common.Graphics.ListView
{
    public class UnselectableInfo : SelectionInfo
    {
        public override bool CanSelect() // is never true
        {
            return false;
        }
        public override SelectionVisibility GetSelectionVisibility()
        {
            return SelectionVisibility.None;
        }
    }
}
