/*
 * Scroll request for a scroll view, holding a rectangle-based position and an animate flag;
 * readiness comes from the generic ScrollModel.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Native;
using static Zenmerio.Common.Debugging.CommonDebug;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ScrollViewScrollModel :
        ScrollModel<IScrollViewScrollPosition>
    {
        public ScrollViewScrollModel(IScrollViewScrollPosition position, bool animate)
            :base(position, animate)
        {
        }
    }
}
