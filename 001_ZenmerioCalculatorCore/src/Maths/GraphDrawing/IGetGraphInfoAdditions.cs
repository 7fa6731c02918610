/*
 * Graph-info extension helpers: one applies an action to the graph info and requests a redraw, and
 * the other zooms by a power of ZoomRatio and reapplies same-scale adjustment.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing {
    static class IGetGraphInfoAdditions {
        public const double ZoomRatio = 0.96593628924845;
        public static void ActOnGraphInfo(this IGetGraphInfoActionScreenContext getInfo, Action<GraphInfo> action, bool really) {
            // With really false nothing happens. A null info skips the action but still
            // invalidates the content element.
            if (really) {
                GraphInfo info = getInfo.GetGraphInfo();
                if (info != null) action(info);
                getInfo.GetContentElement()?.Invalidate(InvalidationType.FrameBackgroundDrawScroll);
                return;
            }
        }
        public static void DoZoom(this IGetGraphInfoActionScreenContext getInfo, double zoomCount) {
            // zoomCount 0 gives factor 1. Positive counts give factors below 1 and negative counts
            // above 1, so equal and opposite counts cancel.
            double factor = Math.Pow(ZoomRatio, zoomCount);
            GraphInfo info = getInfo.GetGraphInfo();
            GraphZoomMode mode = getInfo.GetCommandZoomMode();
            info.Zoom(factor, mode);
            getInfo.GetScaleAdjustmentMode().AdjustForSameScale(info);
            getInfo.GetWindowElement().InvalidateAllTree(InvalidationType.FrameBackgroundDrawScroll);
        }
    }
}
