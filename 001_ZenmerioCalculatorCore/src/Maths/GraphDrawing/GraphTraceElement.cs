/*
 * Draws a vertical trace line with a filled dot at each y position held in Circles, sized and
 * tinted from the graph settings reached through the window model. Measuring asks for just enough
 * width for one dot and takes all the available height, and drawing centres the line and the dots
 * on that width.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing {
    public partial class GraphTraceElement : WindowModelElement {
        public GraphTraceElement(IElement parent, IGetWindowModel window) : base(parent, window) {
        }

        public float BaseDotRadius {
            get {
                // Above a 10-inch diagonal the radius grows with the square root of the size, so a
                // 40-inch screen gives 0.035 × 2 = 0.07.
                float baseRadius = 0.035f;
                float inches_diag = Screen.MainScreen.InchesDiagonal;
                if (inches_diag > 10) {
                    baseRadius *= (float)Math.Sqrt(inches_diag / 10);
                }
                return baseRadius;
            }
        }
        public float DotRadius {
            get {
                float r = BaseDotRadius;
                int setting = this.GetGraphSettingsViaWM().UserGraphLineProportionSetting;
                // Integer division, so a setting of 8 gives a bias of 2 and passes 6 on.
                int bias = setting / 4;
                return LineStyle.ProportionalFloatMinimum1(r, setting - bias, true, false);
            }
        }

        public List<GraphTraceElementCircleModel> Circles {
            get {
                // Created on first read, so callers can add to the list without a null check.
                if (this._Circles == null) {
                    this._Circles = new List<GraphTraceElementCircleModel>();
                }
                return this._Circles;
            }
        }

        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable) {
            // Twice the rounded radius plus one pixel, so a dot centred on the middle column fits.
            float desiredWidth = 2 * DotRadius.RoundToFloat() + 1;
            float desiredHeight = internalAvailable.Height;
            return new SizeF(desiredWidth, desiredHeight);
        }

        public Color GetVerticalLineColor() {

            bool whiteBackground = this.GetGraphSettingsViaWM().BackgroundType == GraphBackgroundType.Black;
            // A setting of 5 gives an alpha of 85, and negative settings keep the floor of 70.
            int alpha = 70 + Math.Max(3 * this.GetGraphSettingsViaWM().UserGraphLineProportionSetting, 0);
            // The line is white on a black background and black on any other.
            if(whiteBackground) {
                return Color.FromArgb(alpha, 255, 255, 255);
            } else {
                return Color.FromArgb(alpha, 0, 0, 0);
            }
        }
        public override bool GetCanDraw() {
            return true;
        }
        public override void LocalDraw(GraphicsContext g) {

            float middle = base.Arranged.Width / 2;
            float height = base.Arranged.Height;
            Color lineColor = this.GetVerticalLineColor();
            float lineThickness = Math.Max((int)this.GetGraphSettingsViaWM().AxisStrokeWidth / 2, 1);
            g.SetStrokeWidth(lineThickness);
            g.DrawLine(middle, 0, middle, height, lineColor);

            List<GraphTraceElementCircleModel> circles = this.Circles;
            float radius = this.DotRadius;
            foreach (GraphTraceElementCircleModel item in circles) {
                float y = item.Y;
                Color color = item.Color;
                // Dots whose y is infinite or NaN are skipped, while the line is still drawn.
                if (y.IsFinite()) {
                    g.DrawFilledCircle(middle, y, radius, color);
                }
            }
        }
    }
}
