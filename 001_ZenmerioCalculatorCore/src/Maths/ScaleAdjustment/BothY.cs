/*
 * Scale-adjustment mode that makes y units match x units on screen by resizing the y range around
 * its midpoint.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.ScaleAdjustment
{
    internal class BothY : ScaleAdjustmentMode
    {
        public override void AdjustForSameScale(GraphInfo info)
        {
            var xRange = info.XMax - info.XMin;
            var screenH = info.HeightOnScreen;
            var screenW = info.WidthOnScreen;

            if (screenW != 0 && screenH != 0)
            {
                // For example, an x range of 20 on a screen 400 wide and 300 high needs a y range
                // of 15, centred on the old midpoint. A zero-size screen skips this step, which
                // avoids dividing by zero.
                var neededYRange = xRange * (screenH / screenW);
                var yMid = (info.YMax + info.YMin) / 2;
                info.YMax = yMid + neededYRange / 2;
                info.YMin = yMid - neededYRange / 2;
            }
        }

        public override string Serialize()
        {
            return "BothY";
        }

        public override bool SameScaleXAndY()
        {
            return true;
        }

        public override string WillAdjustText()
        {
            return "Both Y will be adjusted for same scale.";
        }
    }
}
