/*
 * Provides a do-nothing selection handler: selecting does nothing, and accessory taps, delete
 * checks and deletes all return false.
 */
namespace Zenmerio.Common.Graphics.ListView
{
    /// <summary>
    /// Every member is virtual, so a subclass can override only the events it needs.
    /// </summary>
    public class EmptyListSelectionHandler: IListSelectionHandler
    {
        public virtual void SelectItem(IListItem selectedItem, int position, object data = null)
        {
        }
        public virtual bool AccessoryButtonTapped(IListItem item, int position)
        {
            return false;
        }
        public virtual bool CanDeleteRow(int rowIndex)
        {
            return false;
        }
        public virtual bool DeleteRow(int rowIndex)
        {
            return false;
        }
    }
}
