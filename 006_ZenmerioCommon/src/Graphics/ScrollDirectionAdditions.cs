/*
 * Tells whether a scroll direction includes vertical or horizontal scrolling. Both counts for each
 * axis; None and any other value count for neither.
 */
namespace Zenmerio.Common.Graphics
{
    public static class ScrollDirectionAdditions
    {
        public static bool HasVertical(this ScrollDirection direction)
        {
            if (direction == ScrollDirection.Vertical || direction == ScrollDirection.Both) return true;
            return false;
        }
        public static bool HasHorizontal(this ScrollDirection direction)
        {
            switch (direction)
            {
                case ScrollDirection.Horizontal: return true;
                case ScrollDirection.Both: return true;
            }
            return false;
        }
    }
}
