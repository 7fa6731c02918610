/*
 * Draws the stop-sign test bitmap six times on a grid whose unit is one sixth of the smaller
 * arranged dimension. Five draws use nine-patch scaling at square, wide and tall sizes, and one of
 * them passes an explicit non-stretch border of one fourteenth of that dimension. A plain bitmap
 * draw at (3, 3) units follows, with its version limited by a maximum-height finder. A centered
 * caption is drawn below the images.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Common.Graphics.ImageVersions;


namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    internal class TestNinePatchElement : Element
    {
        public TestNinePatchElement()
        {
        }

        public override void LocalDraw(GraphicsContext g)
        {
            float width = (float)this.InternalArrangedWidth();
            float height = (float)this.InternalArrangedHeight();
            float minDim = Math.Min(width, height);
            // Example: a 600×420 arrangement gives minDim 420, a unit of 70 and a border thickness
            // of 30.
            float roundedUnit = (minDim / 6).RoundToFloat();
            float roundedThick = (minDim / 14).RoundToFloat();
            string path = TestResourcePaths.StopSign;
            PlatformDrawNinePatchBitmap(g, path, new RectangleF(0, 0, roundedUnit, roundedUnit));
            PlatformDrawNinePatchBitmap(g, path, new RectangleF(roundedUnit, 0, 2 * roundedUnit, 2 * roundedUnit));
            // This top-right draw is the only one with an explicit non-stretch thickness, so its
            // corners stay 30 units in the example while the middle stretches to 210×210.
            PlatformDrawNinePatchBitmap(g, path, new RectangleF(3 * roundedUnit, 0, 3 * roundedUnit, 3 * roundedUnit), new ThicknessF(roundedThick));
            PlatformDrawNinePatchBitmap(g, path, new RectangleF(0, 3 * roundedUnit, roundedUnit, 2 * roundedUnit));
            PlatformDrawNinePatchBitmap(g, path, new RectangleF(roundedUnit, 3 * roundedUnit, 2 * roundedUnit, roundedUnit));
            PlatformDrawBitmap(g, path, 3 * roundedUnit, 3 * roundedUnit, 0, 0, ImageVersionErrorFinders.MaxHeight(300));

            AttributedString explanation = new AttributedString("The shape of the top-right image depends on your window's pixel dimensions.", () => CommonFonts.ProportionalFont(1.2f), Color.Black, horizontalAlignmentEnum: Common.HorizontalAlignmentEnum.Center, verticalAlignmentEnum: Common.VerticalAlignmentEnum.Top);
            g.DrawTextAtAlignmentPoint(explanation, 0, 5 * roundedUnit, 6 * roundedUnit);
        }
    }
}
