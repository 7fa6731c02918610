/*
 * Renders a graph off screen into a bitmap sized by the bitmap settings, then either saves it
 * through the platform or wraps it as a PNG email attachment. CreateBitmap does the rendering. The
 * other methods check its result with IsValid and report failure as a visible result or a null
 * attachment, so an invalid bitmap is never saved or attached.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Splat;
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    static class GraphBitmaps
    {
        public static async Task<IVisibleResult> GenerateBitmap(GraphBitmapSettings settings, 
                    GraphSettings gs, GraphInfo baseInfo, IGetWindowModel model,
                     IGetNativeObject helper)
        {
            var bitmap = CreateBitmap(settings, gs, baseInfo, model,
                    helper);
            if(bitmap.IsValid())
            {
                var task = WJOperatingSystem.Current.Save(bitmap,
                    helper);
                var path = await task;
                return path;
            }

            return VisibleResults.Create("Invalid bitmap!", false);
        }

        public static IVisibleResult EmailBitmap(GraphBitmapSettings settings, 
                            GraphSettings gs,
                            GraphInfo baseInfo,
                            IGetWindowModel model, IGetNativeObject helper)
        {
            var attachment = CreateEmailAttachment(settings, gs, baseInfo,
                model, helper);
            if(attachment == null)
            {
                return VisibleResults.Failed();
            }

            // The cast holds because CreateEmailAttachment returns either null or a
            // PngEmailAttachment.
            return VisibleResults.Task(attachment,
                        (attachment as PngEmailAttachment).StreamTask);
        }


        public static IEmailAttachment CreateEmailAttachment(GraphBitmapSettings settings, 
            GraphSettings gs, GraphInfo baseInfo, IGetWindowModel model,
            IGetNativeObject helper)
        {
            var bitmap = CreateBitmap(settings, gs, baseInfo, model,
                helper);

            if (bitmap.IsValid())
            {
                return new PngEmailAttachment(bitmap, 
                    "graph.png");
            }

            return null;
        }

        public static IBitmap CreateBitmap(GraphBitmapSettings settings, 
            GraphSettings gs,
            GraphInfo baseInfo,
            IGetWindowModel model,
            IGetNativeObject helper)
        {
            IBitmap bitmap = null;
            var info = settings.CreateGraphInfo(gs,
                    baseInfo);

            // Bitmap settings are applied to gs2, not gs, and the elements read gs2 through the
            // lambda.
            var gs2 = new GraphSettings(gs);
            gs2.ApplyBitmapSettings(settings);

            // Screen sizes are truncated to whole pixels, so 640.7 becomes 640.
            var width = (Int32)info.WidthOnScreen;
            var height = (Int32)info.HeightOnScreen;
            var size = new Size(width, height);

            var container = GraphElements.Create(null, () => gs2, info, model,
                null, null, 7.5, false);
            container.Layout(size);

            var platform = WJOperatingSystem.Current;
            GraphicsContext context = null;
            try
            {
                context = platform.BeginOffscreenDrawing(size, false);
                if (context != null)
                {
                    // The background is drawn straight onto the context before the elements, so it
                    // lies under them.
                    container.ExplicitlyDrawBackground(context);
                    using (var transforming = TransformingGraphicsContexts.GetOrCreate(context, true))
                    {
                        transforming.RecursiveDraw(container, new PointF(),
                            ElementChildTypes.AllFrontEnd);
                    }
                }
            }
            finally
            {
                // This runs even when BeginOffscreenDrawing returns null or drawing throws, and
                // its return value is the bitmap; drawing is skipped when there is no context.
                bitmap = platform.EndOffscreenDrawing(context);
            }

            return bitmap;
        }
    }
}
