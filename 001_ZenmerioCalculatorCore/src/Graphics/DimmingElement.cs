/*
 * Draws a half-transparent black layer (alpha 128) behind an alert's content. It returns true for
 * every touch begin, move and end event, reporting each touch that lands on it as handled.
 */
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class DimmingElement : Element
    {
        public DimmingElement()
        {
            this.BackgroundColor = Color.FromArgb(128, Color.Black);
        }

        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            return true;
        }

        public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            return true;
        }

        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            return true;
        }
    }
}
