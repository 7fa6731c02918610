#region Using directives

using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common.Gestures;

#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Touch lists arrive sorted. Each call reports through redraw whether the graph must be drawn
    /// again; only began, moved and ended can depress a button.
    /// </summary>
    public interface IGraphTouchHandler
    {
        /// <param name="redraw">Should graph re-draw?</param>
        /// <returns>Should this call depress a touchtextbutton?</returns>
        bool TouchesBegan(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graph);

        /// <param name="redraw">Should graph re-draw?</param>
        /// <returns>Should this call depress a touchtextbutton?</returns>
        bool TouchesMoved(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graph);

        /// <param name="redraw">Should graph re-draw?</param>
        /// <returns>Should this call depress a touchtextbutton?</returns>
        bool TouchesEnded(List<PointF> locationsOfSortedTouches, out bool redraw, IGraphElement graph);

        /// <param name="redraw">Should graph re-draw?</param>
        void TouchesCancelled(List<PointF> locationsOfSortedTouches, out bool redraw);

        /// <summary>
        /// Tells whether this handler is currently interpreting touches.
        /// </summary>
        bool IsInterpretingTouches();
    }
}
