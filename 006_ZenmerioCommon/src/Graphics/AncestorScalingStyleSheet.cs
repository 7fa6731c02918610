using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// This stylesheet modifies descendants to have a selected scale.
    /// </summary>
    public class AncestorScalingStyleSheet : AncestorModifyingStyleSheet
    {
        public float MagnificationFactor { get; set; }

        public AncestorScalingStyleSheet(float factor)
        {
            MagnificationFactor = factor;
        }

        public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
        {
            CommonFont ret = base.GetFontQ(target, provider, scale);

            //magnify only when the provider uses this stylesheet.
            float m = provider.GetStyleSheet() == this ? MagnificationFactor : 1;
            // Passed as the minimum size: the minimum legible size times 1.2, rounded.
            float newSize = CommonFonts.MinimumLegibleFont(scale).GetPointSize().MultiplyAndRound(1.2f);
            CommonFont retTimes = ret.Times(m, newSize);
            return retTimes;
        }
    }
}
