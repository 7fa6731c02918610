using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    /// <summary>
    /// Graph trace marker: a vertical line through the middle, with a filled dot at each circle's Y
    /// in that circle's colour.
    /// </summary>
    public class GraphTraceElement : Graphics.Framework.Element
    {
        /// <summary>
        /// Dot radius in inches, converted to screen units when it is read.
        /// </summary>
        const float DotRadiusInchLength = 0.035f;
        List<GraphTraceElementCircleModel> _Circles;

        public GraphTraceElement()
        {
        }

        public float DotRadius
        {
            get
            {
                return ScreenAdditions.ScreenInches(Screen.MainScreen, DotRadiusInchLength);
            }
        }

        public List<GraphTraceElementCircleModel> Circles 
        {
            get
            {
                if(_Circles == null)
                {
                    _Circles = new List<GraphTraceElementCircleModel>();
                }

                return _Circles;
            }
        }

        /// <summary>
        /// Wide enough for one dot plus a centre column: 2 × the rounded radius + 1. It takes the
        /// full available height.
        /// </summary>
        public override SizeL DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var diameter = (2f * DotRadius.RoundToFloat() + 1f);
            var width = diameter;
            var height = internalAvailable.Height;
            var measured = new SizeL(width, height);
            return measured;
        }

        /// <summary>
        /// A faint line, alpha 70, in white on a black graph background and in black otherwise.
        /// </summary>
        public Color GetVerticalLineColor()
        {
            var type = Settings.GS.BackgroundType;
            var isBlack = type == GraphBackgroundType.Black;

            if(isBlack)
            {
                var rtn = Color.FromArgb(70, 255, 255, 255);
                return rtn;
            }
            else
            {
                var rtn = Color.FromArgb(70, 0, 0, 0);
                return rtn;
            }
        }

        public override bool GetCanDraw()
        {
            var rtn = true;
            return rtn;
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
