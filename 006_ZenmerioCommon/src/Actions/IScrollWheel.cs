/*
 * Contract for receiving a scroll-wheel event object.
 */
using Zenmerio.Common.Actions;

namespace Zenmerio.Common.Actions
{
    public interface IScrollWheel
    {
        void ScrollWheel (ScrollWheel wheel);
    }
}
