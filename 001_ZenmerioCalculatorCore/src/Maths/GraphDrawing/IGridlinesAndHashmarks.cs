/*
 * Supplies what gridline and hashmark drawing needs: a settable hashmark cap, the hashmark length,
 * and colours for hashmarks, axes, labels and gridlines by importance. It also gives the number of
 * gridlines per hashmark for quick or full drawing and for each hashmark type, and inherits graph
 * info.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics;

using Zenmerio.Calculator.Core.Graphics;

using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    internal interface IGridlinesAndHashmarks : IGetGraphInfo
    {
        double MaxHashmarks { get; set; }
        float GetHashmarkLength();
        Color GetHashmarkColor();
        Color GetGridlineColor(int importance);
        Color GetAxesColor();
        Color GetHashmarkLabelColor();
        int GridlinesPerHashmark(int input125, bool forQuickDraw, HashmarkType markType);
    }
}
