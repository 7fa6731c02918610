/*
 * Extension that sets a screen's bottom bar type and its element factory together, to the
 * SillyProAds bar model and the SillyPro element factory.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Calculator.Core.Graphics.Bars;

namespace Zenmerio.Calculator.Core
{
    public static class CalculatorScreenElementMetadataAdditions
    {
        public static void SetupSillyProAds(this ScreenElementMetadata meta)
        {
            meta.BottomBarType = CalculatorBarModelFactories.SillyProAds;
            meta.BottomBarElementFactory = CalculatorBarElementFactories.SillyPro;
        }
    }
}
