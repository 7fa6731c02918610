using Zenmerio.Calculator.Core.ListView;

namespace Zenmerio.Calculator.Core.ListView
{
    /// <summary>
    /// How much of a list view needs refreshing; All covers the whole list.
    /// </summary>
    public enum ListViewUpdateType
    {
        None,
        Selection,
        Created,
        All
    }
}
