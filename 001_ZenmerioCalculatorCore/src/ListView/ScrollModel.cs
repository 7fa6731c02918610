/*
 * Generic scroll request pairing a position with an animation flag. ReadyToScroll is false for a
 * null position and otherwise defers to the position's own ReadyToScroll. List and scroll view
 * positions therefore each define what ready means.
 */
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;
using System.Diagnostics.CodeAnalysis;

namespace Zenmerio.Calculator.Core.ListView
{
    public abstract class ScrollModel<TScrollPosition> :
        IScrollModel
        where TScrollPosition : class, IGenericScrollPosition
    {
        public ScrollModel(TScrollPosition position, bool animate)
        {
            Animate = animate;
            ScrollPosition = position;
        }

        public bool ReadyToScroll()
        {
            bool answer = false;
            IGenericScrollPosition scrollPosition = ScrollPosition;
            var useAnswer = scrollPosition != null;
            if (useAnswer)
            {
                var ready = scrollPosition.ReadyToScroll();
                if (ready)
                {
                    answer = true;
                }
            }
            return answer;
        }

        public bool Animate { get; set; }

        public TScrollPosition ScrollPosition { get; set; }
    }
}
