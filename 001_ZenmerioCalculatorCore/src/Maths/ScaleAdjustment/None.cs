/*
 * Scale-adjustment mode that never changes the y range. Its false SameScaleXAndY is what lets
 * SetupForDefiniteIntegrals refit the view.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.ScaleAdjustment
{
    internal class None : ScaleAdjustmentMode
    {
        public None() {}

        public override void AdjustForSameScale(GraphInfo info)
        {
            //nothing to do
        }

        public override string Serialize()
        {
            return "None";
        }

        public override bool SameScaleXAndY()
        {
            return false;
        }

        public override string WillAdjustText()
        {
            return "Y will not be adjusted.";
        }
    }
}
