
/*
 * The kinds of list view update, from None up to PreserveAndScroll.
 */
namespace Zenmerio.Common.Graphics.ListView
{
    public enum ListViewUpdateType
    {
        None,
        Selection,
        Created,
        All,
        Replace,
        Preserve,
        PreserveAndScroll
    }
}
