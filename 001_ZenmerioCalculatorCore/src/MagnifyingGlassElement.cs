/*
 * Draws a circular magnifier over another drawer element. The magnified image comes from a cached
 * offscreen bitmap. That bitmap is built from a clone of the source scaled by MagnificationRatio
 * when such a clone exists, or else from the source's own magnified bitmap. Changing
 * MagnifiedElement or MagnificationRatio clears both caches, so the next draw rebuilds them.
 * LocalDraw clips to the ellipse of the bounds, fills it with the source's background, places the
 * bitmap so CenterInMagnifiedElement lands at the element's center, optionally draws the clone's
 * cursor, then restores the clip and strokes a white rim. Drawer, drawer-model and style-sheet
 * requests go to the magnified element.
 */
using System;
using System.Drawing;
using Splat;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
namespace Zenmerio.Calculator.Core
{
    public class MagnifyingGlassElement : AbstractDrawerElement
    {
        /// <summary>
        /// The constructor assigns through the property setters, so the caches start empty and are
        /// built on the first draw.
        /// </summary>
        public MagnifyingGlassElement(IDrawerElement magnifyMe, float magnificationRatio,
            PointF centerInMagnifiedElement, bool shouldDrawCursor)
        {
            MagnifiedElement = magnifyMe;
            MagnificationRatio = magnificationRatio;
            CenterInMagnifiedElement = centerInMagnifiedElement;
            this.SetBackgroundColor(Color.Transparent);
            ShouldDrawCursor = shouldDrawCursor;
        }

        IDrawerElement _MagnifiedElement { get; set; }
        public IDrawerElement MagnifiedElement
        {
            get
            {
                return _MagnifiedElement;
            }
            set
            {
                // Only a different reference clears the caches; assigning the same element again
                // keeps them.
                if (value != _MagnifiedElement)
                {
                    _ScaledCloneOfMagnifiedElement = null;
                    _CacheOffscreenBitmap = null;
                    _MagnifiedElement = value;
                }
            }
        }
        IElement _ScaledCloneOfMagnifiedElement { get; set; }
        public IElement GetScaledCloneOfMagnifiedElement()
        {
            if (_ScaledCloneOfMagnifiedElement == null)
            {
                // GetScaledElement may return null. A null result is not kept, so the call repeats
                // on each request, and GetOffscreenBitmap then falls back to the source itself.
                _ScaledCloneOfMagnifiedElement = MagnifiedElement.GetScaledElement(MagnificationRatio);
            }
            return _ScaledCloneOfMagnifiedElement;
        }

        float _MagnificationRatio { get; set; }
        public float MagnificationRatio
        {
            get
            {
                return _MagnificationRatio;
            }
            set
            {
                // This is an exact float comparison, so any change in the ratio, however small,
                // discards the scaled clone and the bitmap.
                if (value != _MagnificationRatio)
                {
                    _MagnificationRatio = value;
                    _ScaledCloneOfMagnifiedElement = null;
                    _CacheOffscreenBitmap = null;
                }

            }

        }

        public PointF CenterInMagnifiedElement { get; set; }

        public Action<GraphicsContext> DrawOverlays { get; set; }

        public bool ShouldDrawCursor { get; set; }
        public void DrawCursor(GraphicsContext g, RectangleF cursorFrameInMagnifiedElement)
        {
            // A NaN frame means there is no cursor to show, and nothing is drawn.
            if (!cursorFrameInMagnifiedElement.IsNaN())
            {
                Color cursorColor = CommonColors.Cursor;
                g.DrawAndFillRectangle(
                    cursorFrameInMagnifiedElement,
                    0,
                    cursorColor,
                    cursorColor);
            }
        }


        public override IDrawerModel GetDrawerModel()
        {
            IDrawerModel result = MagnifiedElement.GetDrawerModel();
            return result;
        }
        public override IDrawer GetDrawer()
        {
            IDrawer result = MagnifiedElement.GetDrawer();
            return result;
        }
        MagnifiedStyleSheet _CacheStyleSheet { get; set; }

        public override void SetStyleSheet(IStyleSheet sheet)
        {
            CommonDebug.BreakPoint("Is this really what you want?");
        }
        public override IStyleSheet GetStyleSheet(bool neverNull = false)
        {
            var mySheet = MagnifiedElement.GetStyleSheet(neverNull);
            // The previous sheet is passed back in, and the returned sheet is stored for the next
            // call.
            return _CacheStyleSheet = StyleSheets.Magnifying(MagnificationRatio, mySheet, _CacheStyleSheet);
        }

        /// <summary>
        /// Built lazily and cleared when the source or ratio changes, so it is rebuilt on the next draw.
        /// </summary>
        IBitmap _CacheOffscreenBitmap { get; set; }
        public IBitmap GetOffscreenBitmap()
        {
            if (_CacheOffscreenBitmap == null)
            {
                var scaleMatchedElement = GetScaledCloneOfMagnifiedElement();

                if (scaleMatchedElement == null)
                {
                    // Without a clone, the source renders itself at the ratio. A clone is already
                    // scaled, so it renders at 1.
                    _CacheOffscreenBitmap = MagnifiedElement.GetMagnifiedBitmap(MagnificationRatio);
                }
                else
                {
                    _CacheOffscreenBitmap = scaleMatchedElement.GetMagnifiedBitmap(1);
                }
            }
            return _CacheOffscreenBitmap;

        }
        public float GetCircleStrokeWidth()
        {
            // Example: an arranged width of 200 gives a stroke width of 7.
            return (Arranged.Width * .035f).RoundToFloat();
        }

        public override void LocalDraw(GraphicsContext g)
        {
            var bmp = GetOffscreenBitmap();

            var bounds = this.Bounds();

            var clipCirclePath = ClipPaths.EllipseInRect(bounds);
            g.ClipToPath(clipCirclePath);
            

            var halfWidth = Arranged.Width / 2;
            var halfHeight = Arranged.Height / 2;
            var center = CenterInMagnifiedElement;
            var ratio = MagnificationRatio;

            // The offset moves the scaled center point to the middle of this element. For example,
            // with width 200, ratio 2 and center X 30, offsetX = 100 − 60 = 40, so scaled x 60
            // lands at 100.
            var offsetX = halfWidth - ratio * CenterInMagnifiedElement.X;
            var offsetY = halfHeight - ratio * CenterInMagnifiedElement.Y;

            
            Color backgroundColor = MagnifiedElement.GetBackgroundColor();
            g.DrawAndFillRectangle(bounds, 1, backgroundColor, backgroundColor);

            g.DrawBitmap(bmp, offsetX, offsetY);

            if (ShouldDrawCursor)
            {
                var cursorProvider = GetScaledCloneOfMagnifiedElement() as IGetCursorFrame;
                if (cursorProvider != null)
                {
                    var rect = cursorProvider.GetCursorFrame();
                    // The cursor frame is in the scaled clone's coordinates, so it is shifted by
                    // the same amount as the bitmap.
                    var transformed = rect.Minus(center.Times(MagnificationRatio)).Plus(new PointF(halfWidth, halfHeight));
                    DrawCursor(g, transformed);
                }
            }

            // The clip is restored before the rim is drawn, so the rim is not cut by the ellipse.
            g.RestoreFromClip();

            // Example: a 200×200 element with stroke width 7 gives radius 96.5, so the stroke
            // covers 93 to 100 units from the center.
            float width = GetCircleStrokeWidth();
            
            float radius = Math.Min(halfWidth, halfHeight) - width / 2; // Inset so that the outer edge is at the bounds and the inner edge follows the interior of the bounds
            g.SetStrokeWidth(width);
            g.DrawCircle(halfWidth, halfHeight, radius, Color.White);
        }
    }
}
