/*
 * Scroll request for a list view that pairs a list view scroll position with an animate flag; the
 * readiness check comes from the generic ScrollModel.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System.Diagnostics.CodeAnalysis;
using static Zenmerio.Common.Debugging.CommonDebug;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ListViewScrollModel :
        ScrollModel<IListViewScrollPosition>
    {
        public ListViewScrollModel(IListViewScrollPosition position, bool animate)
            :base(position, animate)
        {
        }
    }
}
