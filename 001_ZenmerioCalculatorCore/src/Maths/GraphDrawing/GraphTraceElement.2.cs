using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    /// <summary>
    /// Graph trace marker: a vertical line through the middle, with a filled dot at each circle's Y
    /// in that circle's colour.
    /// </summary>
    public partial class GraphTraceElement
    {
        /// <summary>
        /// Dot radius in inches, converted to screen units when it is read.
        /// </summary>
        const float DotRadiusInchLength = 0.035f;
        List<GraphTraceElementCircleModel> _Circles;

        public GraphTraceElement()
        {
        }

        public override void Draw(GraphicsContext g)
        {
            var arranged = this.Arranged;
            var width = arranged.Width;
            // Both the line and the dots share this centre x.
            var x = width / 2;
            var height = arranged.Height;
            var color = GetVerticalLineColor();
            g.DrawLine(x, 0, x, height, color);

            var circles = Circles;
            var radius = DotRadius;

            foreach (var current in circles)
            {
                var y = current.Y;
                var circleColor = current.Color;
                g.DrawFilledCircle(x, y, radius, circleColor);
            }
        }
    }
}
