/*
 * Selection visibility: none, or the default appearance.
 */
namespace Zenmerio.Common
{
    public enum SelectionVisibility
    {
        None,
        Default
    }
}
