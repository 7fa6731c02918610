/*
 * Describes a selectable row: CanSelect returns true for every instance, and the selection is
 * shown with the default visibility.
 */
namespace Zenmerio.Common.Graphics.ListView
{
    public class DefaultSelectionInfo: SelectionInfo
    {
        public DefaultSelectionInfo()
            {}
        public override SelectionVisibility GetSelectionVisibility()
        {
            return SelectionVisibility.Default;
        }
        public override bool CanSelect() // Actually CanSelect is always true.
        {
            return true;
        }
    }
}
