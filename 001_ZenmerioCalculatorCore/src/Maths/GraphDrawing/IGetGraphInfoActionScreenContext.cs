/*
 * Action screen context that also supplies graph info, a scale adjustment mode, and the zoom mode
 * used by commands.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    internal interface IGetGraphInfoActionScreenContext : IGetGraphInfo, IActionScreenContext, IGetScaleAdjustmentMode
    {
        GraphZoomMode GetCommandZoomMode();
    }
}
