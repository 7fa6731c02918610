/*
 * Draws a circular magnifier over another drawer element, borrowing that element's drawer, drawer
 * model and background colour and scaling its style sheet by the ratio. Drawing renders a
 * magnified bitmap clipped to an ellipse and offset so that CenterInMagnifiedElement lands at the
 * glass centre. It can overlay the cursor taken from a scaled clone, then strokes a white ring.
 * The scaled clone and the bitmap are cached, and both are cleared whenever the target or the
 * ratio changes, so they are rebuilt lazily on the next draw.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Resources;
using Splat;


namespace Zenmerio.Calculator.Core.Graphics
{
    public partial class MagnifyingGlassElement
        :
        AbstractDrawerElement
    {
        private IDrawerElement _MagnifiedElement;

        /// <summary>
        /// Setting the same instance keeps both caches, while any other element, including null,
        /// clears them.
        /// </summary>
        public IDrawerElement MagnifiedElement
        {
        get
        {
            return this._MagnifiedElement;
        }
            set
            {
                if (!ReferenceEquals(value, this._MagnifiedElement))
                {
                    this._ScaledCloneOfMagnifiedElement = null;
                    this._CacheOffscreenBitmap = null;
                    this._MagnifiedElement = value;
                };
            }
        }

        /// <summary>
        /// Built on first use and then reused; if GetScaledElement gives null, the next call asks
        /// again.
        /// </summary>
        public IElement GetScaledCloneOfMagnifiedElement()
        {
            if (this._ScaledCloneOfMagnifiedElement == null)
            {
                var original = this.MagnifiedElement;
                var ratio = this.MagnificationRatio;
                this._ScaledCloneOfMagnifiedElement = original.GetScaledElement(this, ratio);
            }
            return this._ScaledCloneOfMagnifiedElement;
        }
        IElement _ScaledCloneOfMagnifiedElement;
        public float MagnificationRatio
        {
            get { return _MagnificationRatio; }
            // Assigning an equal ratio keeps both caches.
            set
            {
                if (value != _MagnificationRatio)
                {
                    _MagnificationRatio = value;
                    _ScaledCloneOfMagnifiedElement = null;
                    _CacheOffscreenBitmap = null;
                };
            }
        }
        float _MagnificationRatio;

        /// <summary>
        /// The point of the magnified element shown at the centre of the glass.
        /// </summary>
        public PointF CenterInMagnifiedElement { get; set; }

        public bool ShouldDrawCursor { get; set; }

        public void DrawCursor(GraphicsContext g, RectangleF cursorFrameInMagnifiedElement)
        {
            // A NaN frame means no cursor, and nothing is drawn for it.
            if (!cursorFrameInMagnifiedElement.IsNaN())
            {
                var cursorColor = CommonColors.Cursor;
                g.DrawAndFillRectangle(cursorFrameInMagnifiedElement, 0, cursorColor, cursorColor);
            }
        }

        public MagnifyingGlassElement
            (
                IElement parent,
                IDrawerElement magnifyMe,
                float magnificationRatio,
                PointF centerInMagnifiedElement,
                bool shouldDrawCursor
            )
            :
            base
            (
                parent
            )
        {
            this.MagnifiedElement = magnifyMe;
            this.MagnificationRatio = magnificationRatio;
            this.CenterInMagnifiedElement = centerInMagnifiedElement;
            // The element's own background is transparent; LocalDraw fills only the clipped
            // circle, using the magnified element's background colour.
            SetBackgroundColor(Color.Transparent);
            this.ShouldDrawCursor = shouldDrawCursor;
        }

        // We pretend to be our magnified element
        public override IDrawerModel GetSpecificDrawerModel()
        {
            return this.MagnifiedElement.GetSpecificDrawerModel();
        }

        // We pretend to be our magnified element
        public override IDrawer GetDrawer()
        {
            return this.MagnifiedElement.GetDrawer();
        }

        // Pretending to be our magnified element has its down side
        public override void SetStyleSheet(IStyleSheet sheet)
        {
            // Does nothing beyond the debug break, because the style sheet is derived from the
            // magnified element in GetStyleSheet.
            CommonDebug.BreakPoint("Is this really what you want?");
        }

        MagnifiedStyleSheet _CacheStyleSheet;
        // Pretending to be our magnified element has its down side
        public override IStyleSheet GetStyleSheet()
        {
            var originalStyleSheet = this.MagnifiedElement.GetStyleSheet();
            var cache = _CacheStyleSheet;
            // The previous result is passed in along with the ratio, and whatever comes back
            // becomes the cache for the next call.
            var result = StyleSheets.Magnifying(this.MagnificationRatio, originalStyleSheet, cache);
            this._CacheStyleSheet = result;
            return result;
        }

        private Splat.IBitmap _CacheOffscreenBitmap;

        /// <summary>
        /// Built once and cached; both setters clear it, so a changed target or ratio rebuilds
        /// it.
        /// </summary>
        public Splat.IBitmap GetOffscreenBitmap()
        {
            if (this._CacheOffscreenBitmap == null)
            {
                // Prefers the scaled clone, drawn at ratio 1 because it is already enlarged;
                // without a clone, the original is rendered at the magnification ratio.
                var myButLargerStuff = GetScaledCloneOfMagnifiedElement();
                if (myButLargerStuff == null)
                {

                    var ratio = MagnificationRatio;
                    var original = MagnifiedElement;
                    this._CacheOffscreenBitmap = original.GetMagnifiedBitmap(ratio);
                }
                else
                {
                    this._CacheOffscreenBitmap = myButLargerStuff.GetMagnifiedBitmap(1);
                }
            }
            return this._CacheOffscreenBitmap;
        }

        public float GetCircleStrokeWidth()
        {
            // For example, a glass 200 wide gets a ring 7 wide (200 × 0.035).
            return (this.Arranged.Width*(.035F)).RoundToFloat();
        }

        public override void LocalDraw(GraphicsContext g)
        {
            // When no bitmap can be made, nothing is drawn, not even the ring.
            var image = GetOffscreenBitmap();
            if (image != null)
            {
                var bounds = this.Bounds();
                var clipPath = ClipPaths.EllipseInRect(bounds);
                g.ClipToPath(clipPath);
                var centerX = this.Arranged.Width/2f;
                var centerY = this.Arranged.Height/2f;
                var imageCenter = CenterInMagnifiedElement;
                var imageRatio = MagnificationRatio;
                // The offsets put the chosen point under the centre. With a 200×200 glass, ratio 2
                // and centre (30, 40), the bitmap is drawn at (100 − 60, 100 − 80) = (40, 20).
                var leftOffset = centerX - imageRatio*CenterInMagnifiedElement.X;
                var topOffset = centerY - imageRatio*CenterInMagnifiedElement.Y;

                var backgroundColor = MagnifiedElement.GetBackgroundColor();
                g.DrawAndFillRectangle(bounds,1,backgroundColor,backgroundColor);
                g.DrawBitmap(image, leftOffset, topOffset);
                if (this.ShouldDrawCursor)
                {
                    var magnifiedWithCursor = this.GetScaledCloneOfMagnifiedElement() as IGetCursorFrame;
                    if (magnifiedWithCursor == null)
                    {
                        this.GetScaledCloneOfMagnifiedElement();
                    }
                    if(magnifiedWithCursor != null)
                    {
                        var cursorFrameInMagnifiedWithCursor = magnifiedWithCursor.GetCursorFrame(true);
                        //now to find this in our coordinates, subtract the center because we are drawing an enlargement
                        // add our center to equal the original lcation
                        var magnifyDifference = cursorFrameInMagnifiedWithCursor.Minus(imageCenter.Times(imageRatio)).Plus(new PointF(centerX, centerY));
                        DrawCursor(g, magnifyDifference);
                    }
                }
                // Pairs with the ClipToPath call above, and the ring is drawn only after it.
                g.RestoreState();
                var strokeWidth = GetCircleStrokeWidth();
                // The radius is pulled in by half the stroke so the ring fits within the shorter
                // side; a 200×200 glass with a stroke of 7 gets a radius of 96.5.
                var circleR = System.Math.Min(centerX, centerY) - strokeWidth/2;
                g.SetStrokeWidth(strokeWidth);
                g.DrawCircle(centerX, centerY, circleR, Color.White);
            }
        }
    }
}
