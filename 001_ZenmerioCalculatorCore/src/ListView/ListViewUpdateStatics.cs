/*
 * Decides from a list update type whether the list should scroll to its centre: Created and All
 * do, and None, Selection and any other value do not.
 */
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.ListView
{
    public static class ListViewUpdateStatics
    {
        public static bool ShouldScrollToCenter(this ListViewUpdateType updateType)
        {
            switch (updateType)
            {
                case ListViewUpdateType.Created:
                case ListViewUpdateType.All:
                    return true;
                case ListViewUpdateType.None:
                case ListViewUpdateType.Selection:
                    return false;
                default:
                    return false;
            }
        }
    }
}
