/*
 * Scale-adjustment mode that matches y units to x units by keeping YMin fixed and moving only
 * YMax.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.ScaleAdjustment
{
    internal class MaxY : ScaleAdjustmentMode
    {
        public MaxY() {}

        public override void AdjustForSameScale(GraphInfo info)
        {
            var xRange = info.XMax - info.XMin;
            var screenH = info.HeightOnScreen;
            var screenW = info.WidthOnScreen;

            if (screenW != 0 && screenH != 0)
            {
                // For example, an x range of 10 on a screen 200 wide and 100 high gives a y range
                // of 5, so YMin = -1 leads to YMax = 4. A zero-size screen leaves the range
                // unchanged.
                var neededYRange = xRange * (screenH / screenW);
                info.YMax = info.YMin + neededYRange;
            }
        }

        public override string Serialize()
        {
            return "MaxY";
        }

        public override bool SameScaleXAndY()
        {
            return true;
        }

        public override string WillAdjustText()
        {
            return "Max Y will be adjusted for same scale.";
        }
    }
}
