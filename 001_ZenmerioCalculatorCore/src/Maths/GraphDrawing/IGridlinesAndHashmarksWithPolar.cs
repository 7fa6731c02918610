/*
 * Adds polar-grid settings to the gridline ones: GetPolarLabelDR for a given font, and colours for
 * line labels, radial lines and circles.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    internal interface IGridlinesAndHashmarksWithPolar : IGridlinesAndHashmarks
    {
        float GetPolarLabelDR(CommonFont font);
        Color GetPolarLineLabelColor();
        Color GetPolarRadialLineColor();
        Color GetPolarCircleColor();
    }
}
