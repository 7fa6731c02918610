/*
 * Builds the hashmark label font by scaling the default hashmark label font by the target graph's
 * font scale factor.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing {
    static class GraphGridlinesAndHashmarkStatics {
        public static CommonFont GetHashmarkLabelFont(IGetGraphInfo target) {
            float factor = target.GetGraphInfo().FontScaleFactor;
            return CalculatorFonts.DefaultHashmarkLabelFont(float.NaN).Times(factor, -3.40282347E+38f);
        }
    }
}
