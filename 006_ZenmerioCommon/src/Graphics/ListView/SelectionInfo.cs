/*
 * Serves as the base for per-row selection rules: subclasses decide whether a row can be selected
 * and how selection shows, and rows unselect on navigation unless this is overridden.
 */
namespace Zenmerio.Common.Graphics.ListView
{
    public abstract class SelectionInfo: ISelectionInfo
    {
        public SelectionInfo() {}
        public abstract bool CanSelect();
        public virtual bool ShouldUnselectOnNavigation()
        {
            return true;
        }
        public abstract SelectionVisibility GetSelectionVisibility();
        /// <summary>
        /// Shared single instances, built once when the class is first used, so every row that uses
        /// one shares the same object.
        /// </summary>
        static public SelectionInfo Unselectable { get; } = new UnselectableInfo();
        static public SelectionInfo Selectable { get; } = new DefaultSelectionInfo();
    }
}
