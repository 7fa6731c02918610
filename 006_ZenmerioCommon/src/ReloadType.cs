/*
 * Kinds of reload: none, reposition, three list-row cache variants, full, and random.
 */
namespace Zenmerio.Common
{
    public enum ReloadType
    {
        None,
        RepositionAndRedraw,
        ListViewRowsKeepCachedElements,
        ListViewRowsRelayoutCachedElements,
        ListViewRowsClearCachedElements,
        Full,
        Random
    }
}
