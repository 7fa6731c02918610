/*
 * Draws shapes, text, bitmaps and gradients onto the one Android Canvas given at construction,
 * turning GraphicsContext calls into Paint and Canvas calls. Path drawing keeps state: MoveTo and
 * LineTo gather points into a shared point buffer. DrawPath strokes those points and then resets
 * the buffer, using the color, blend mode and stroke width set earlier by SetColor, SetBlendMode
 * and SetStrokeWidth. Text goes through DrawText, which picks either a plain Canvas.DrawText call
 * or a StaticLayout route. Clipping leaves the canvas state saved, so each clip must be paired
 * with RestoreFromClip.
 */
using System;
using System.Drawing;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Splat;

namespace Zenmerio.Calculator.Droid
{
    class AndroidGraphicsImplementation : GraphicsContext
    {
        private Canvas _canvas;
        private BlendMode _BlendMode;

        /// <summary>
        /// Stroke width starts at 1 so paths, lines and circle outlines are visible before any
        /// SetStrokeWidth call. Color and blend mode keep their default values until they are set.
        /// </summary>
        public AndroidGraphicsImplementation(Canvas canvas) {
            _canvas = canvas;
            this.StrokeWidth = 1f;
        }

        public Canvas GetCanvas() {
            return _canvas;
        }

        /// <summary>
        /// Static, so all instances share one point buffer. The Points getter creates it on first
        /// access.
        /// </summary>
        static ManagedPointArray _Points = null;
        ManagedPointArray Points {
            get {
                if (_Points == null) {
                    _Points = new ManagedPointArray();
                }
                return _Points;
            }
        }

        /// <summary>
        /// Only later DrawPath and DrawLine calls read the blend mode.
        /// </summary>
        public override void SetBlendMode(BlendMode mode) {
            _BlendMode = mode;
        }

        public override void SetStrokeWidth(float width) {
            this.StrokeWidth= width;
        }

        /// <summary>
        /// Read by DrawPath, DrawLine and DrawCircle. DrawEllipseInRect and the text methods don't
        /// use it.
        /// </summary>
        float StrokeWidth { get; set; }

        public override void MoveTo(float x, float y) {
            Points.MoveTo(x, y);
        }

        public override void LineTo(float x, float y) {
            Points.LineTo(x, y);
        }

        private void _LogColor(Android.Graphics.Color color, int n) {
            var r = color.R;
            var g = color.G;
            var b = color.B;
        }

        /// <summary>
        /// Set by SetColor and read only by DrawPath and DrawLine. The circle and ellipse methods
        /// take their own color argument.
        /// </summary>
        private Android.Graphics.Color _color;
        public override void DrawPath() {
            // With no points gathered, nothing is drawn and the buffer is left as it is.
            if (Points.IsEmpty) {
                return;
            }
            // Each call builds and disposes its own Paint from the current width, color and blend
            // mode, so settings changed between calls take effect on the next path.
            using (var paint = new Paint()) {
                paint.StrokeWidth = this.StrokeWidth;
                var strokeColor = _color;
                var blendMode = _BlendMode;
                paint.SetCoreBlendMode(blendMode, strokeColor);
                paint.SetStyle(Paint.Style.Stroke);
                var pointArray = Points;
                var floatArray = pointArray.PointsForDrawing;
                var nFloats = pointArray.nFloats;
                _canvas.DrawLines(floatArray, 0, nFloats - 2, paint);
                // Reset after drawing so these points don't carry into the next DrawPath; the next
                // MoveTo starts a fresh path.
                pointArray.Reset();
            }
        }

        /// <summary>
        /// Used by DrawText when there is no width limit and no underline. Canvas.DrawText treats
        /// point.Y as the text baseline.
        /// </summary>
        private void DrawSimpleText(IAttributedString attributedString, PointF point) {
            using (var paint = new Paint()) {
                var flags = paint.Flags;
                // Adds LinearText to the flags already on the paint instead of replacing them.
                var newFlags= flags | PaintFlags.LinearText;
                paint.Flags = newFlags;
                paint.PrepareToDraw(attributedString);
                var text = attributedString.Text;
                _canvas.DrawText(attributedString.Text, (float)point.X, (float)point.Y, paint);
                CommonDebug.RecordOperationOnShortQueue("drawing", text);
            }
        }

        /// <summary>
        /// Lays the text out with a StaticLayout so it can wrap at maxWidth and carry underline
        /// spans, then draws that layout at the given point.
        /// </summary>
        public void DrawComplexText(IAttributedString attributedText, PointF point, float maxWidth)
        {
            using (var paint = new Paint())
            {
                paint.PrepareToDraw(attributedText);
                using (var andPaint = new TextPaint(paint))
                {
                    var text = attributedText.Text;
                    var spanText = new SpannableString(text);
                    var underlines = attributedText.Underline;
                    if (underlines != null)
                    {
                        foreach (var range in underlines.GetRanges())
                        {
                            var startIndex = range.Item1;
                            // Underline ranges have an inclusive end, but SetSpan takes an
                            // exclusive one. So the range (2, 4) becomes span 2 to 5, which
                            // underlines characters 2, 3 and 4.
                            var endedAt = 1 + range.Item2;
                            // A failing span is reported through CommonDebug.BreakPoint and the
                            // loop moves on to the next range, so one bad range doesn't stop the
                            // text from drawing.
                            try {
                                spanText.SetSpan(new UnderlineSpan(), startIndex, endedAt, 0);
                            } catch (System.Exception exception) {
                                var csharpContent = exception.EverythingDebugString();
                                CommonDebug.BreakPoint(csharpContent, null);
                            }
                        }
                    }
                    // The layout width is maxWidth truncated plus 1, so 99.6 gives 100. A NaN
                    // maxWidth (an underline alone) uses the text's own desired width instead.
                    var layoutWidth = Single.IsNaN(maxWidth) ? (int)Math.Ceiling(Android.Text.Layout.GetDesiredWidth(spanText, andPaint)) : (int)maxWidth;
                    using (var staticLayout = new StaticLayout(spanText, andPaint, 1 + layoutWidth, Android.Text.Layout.Alignment.AlignNormal, 1, 0, false))
                    {
                        var font = attributedText.GetFont(true);
                        var ascent = this.Ascent(font);
                        // StaticLayout draws from its top edge, so the origin moves up by the
                        // font's ascent. This puts the first line's baseline at point.Y, as in
                        // DrawSimpleText. Save and Restore keep the translation from reaching
                        // later draws.
                        _canvas.Save();
                        _canvas.Translate((float)point.X, (float)point.Y - ascent);
                        staticLayout.Draw(_canvas);
                        _canvas.Restore();
                    }
                }
            }
        }

        /// <summary>
        /// Clips to the oval inscribed in the path's outer rectangle. The canvas state is saved
        /// before clipping and left saved, so every call must be followed by RestoreFromClip. The
        /// result is always true.
        /// </summary>
        public override bool ClipToPathImplementation(EllipticalClipPath corePath) {
            var canvas = _canvas;

            var rect = corePath.OuterRect;
            var path = new Path();
            var rectF = rect.ToNative();
            path.AddOval(rectF, Path.Direction.Ccw);
            canvas.Save();
            canvas.ClipPath(path);
            return true;
        }

        /// <summary>
        /// Pops the state saved by ClipToPathImplementation. Canvas.Restore throws when no saved
        /// state is left, so calls must match clips one for one.
        /// </summary>
        public override void RestoreFromClip() {
            var canvas = _canvas;
            canvas.Restore();
        }

        public override void DrawRotatedText(IAttributedString attributedText, float x, float y, double radians, float maxWidth = Single.NaN) {
            _canvas.Save();
            // Canvas.Rotate takes degrees, so radians are converted; π/2 gives 90. The rotation is
            // about the canvas origin, not about (x, y), so (x, y) is read in the rotated frame.
            var degrees = radians*180/Math.PI;
            _canvas.Rotate((float)degrees);
            var point = new PointF(x, y);
            this.DrawText(attributedText, point, maxWidth);
            // Undoes the rotation so that later draws are unaffected.
            _canvas.Restore();
        }

        /// <summary>
        /// Paint's default style is fill, so the whole disc is painted, and the stroke width
        /// doesn't apply.
        /// </summary>
        public override void DrawFilledCircle(float x, float y, float radius, System.Drawing.Color color) {
            using (var paint = new Paint())
            {
                paint.Color = color.ToNative();
                _canvas.DrawCircle(x, y, radius, paint);
            }
        }

        public override void DrawCircle(float x, float y, float radius, System.Drawing.Color color) {
            using (var paint = new Paint())
            {
                // Outline only, drawn with the current StrokeWidth.
                paint.SetStyle(Paint.Style.Stroke);
                paint.Color = color.ToNative();
                paint.StrokeWidth = this.StrokeWidth;
                _canvas.DrawCircle(x,y,radius,paint);
            }
        }

        /// <summary>
        /// The stroke width stays at Paint's default of 0, which Android draws as a one-pixel
        /// hairline whatever StrokeWidth is set to.
        /// </summary>
        public override void DrawEllipseInRect(RectangleF rect, System.Drawing.Color color) {
            using (var paint = new Paint())
            {
                paint.SetStyle(Paint.Style.Stroke);
                paint.Color = color.ToNative();
                var rectf = rect.ToNative();
                _canvas.DrawOval(rectf, paint);
            }
        }

        /// <summary>
        /// Draws a single segment with the current width, color and blend mode. Unlike DrawPath, it
        /// doesn't touch the point buffer.
        /// </summary>
        public override void DrawLine(float x1, float y1, float x2, float y2) {
            using (var paint = new Paint())
            {
                paint.StrokeWidth = this.StrokeWidth;
                var blendMode = _BlendMode;
                paint.SetCoreBlendMode(blendMode, _color);
                _canvas.DrawLine(x1, y1, x2, y2, paint);
            }
        }

        public override void SetColor(System.Drawing.Color color) {
            _color = color.ToNative();
        }

        /// <summary>
        /// Only text with no width limit (NaN) and no underline takes the plain DrawSimpleText
        /// route. A width limit or any underline sends the text through DrawComplexText.
        /// </summary>
        public override void DrawText(IAttributedString attributedString, PointF p, float maxWidth = Single.NaN) {
            var isMaxWidthNaN = Single.IsNaN(maxWidth);
            var isUnderlined = attributedString.Underline != null;
            if (isMaxWidthNaN && !isUnderlined) {
                DrawSimpleText(attributedString, p);
            }
            else {
                DrawComplexText(attributedString, p, maxWidth);
            }
        }

        /// <summary>
        /// The native form must be a BitmapDrawable, or the cast throws InvalidCastException. A
        /// null paint draws the pixels unchanged.
        /// </summary>
        public override void DrawBitmap(IBitmap bitmap, float x, float y)
        {
            var drawable = (BitmapDrawable)bitmap.ToNative();
            var bitmap1 = drawable.Bitmap;
            _canvas.DrawBitmap(bitmap1, x, y, null);
        }

        /// <summary>
        /// Makes a new scaled copy on every call. The requested size is truncated to whole pixels,
        /// and scaling uses no filtering (false).
        /// </summary>
        public void DrawScaledImage(IBitmap bitmap, float x, float y, SizeF requestedSize) {
            var drawable = bitmap.ToNative();
            var bitmap1 = ((BitmapDrawable)drawable).Bitmap;
            var newBitmap = Bitmap.CreateScaledBitmap(bitmap1, (int)requestedSize.Width, (int)requestedSize.Height, false);
            _canvas.DrawBitmap(newBitmap, x, y, null);
        }

        /// <summary>
        /// The thickness insets are truncated to whole pixels. A native drawable that isn't a
        /// BitmapDrawable ends in a BreakingException.
        /// </summary>
        public override void DrawNinePatchBitmap(IBitmap bitmap, float x, float y, ThicknessF nonStretchThickness, SizeF requestedSize, System.Drawing.Color? colorForAlphaImages) {
            var drawable = bitmap.ToNative();
            if (drawable is BitmapDrawable)
            {
                var bitmap1 = ((BitmapDrawable)drawable).Bitmap;
                var top = (int)(float)nonStretchThickness.Top;
                var left = (int)(float)nonStretchThickness.Left;
                var bottom = (int)(float)nonStretchThickness.Bottom;
                var right = (int)(float)nonStretchThickness.Right;

                this.DrawNinePatchBitmap(_canvas, bitmap1, x, y, (int)top, (int)left, (int)right, (int)bottom, requestedSize, colorForAlphaImages);
            } else throw new BreakingException();

        }
        /// <summary>
        /// Turns the right and bottom insets into coordinates measured from the bitmap's left and
        /// top edges. For example, a 40-pixel-wide bitmap with a right inset of 10 gives rightCoord
        /// 30.
        /// </summary>
        public void DrawNinePatchBitmap(Canvas canvas, Bitmap bitmapToStretch, float x, float y, int top, int left, int right, int bottom, SizeF requestedSize, System.Drawing.Color? colorForAlphaImages) {
            var w = bitmapToStretch.Width;
            var h = bitmapToStretch.Height;
            var rightCoord = (int)w - right;
            var bottomCoord = (int)h - bottom;

            this.DrawNinePatchBitmapWithCoords(canvas, bitmapToStretch, x, y, top, left, rightCoord, bottomCoord, requestedSize, colorForAlphaImages);


        }
        /// <summary>
        /// Stretches the bitmap into a frame of requestedSize at (x, y). With no color, the
        /// nine-patch is drawn as it is. With a color, it is drawn through a LightingColorFilter
        /// whose multiply and add values are both that color. That pushes RGB toward the color and
        /// keeps alpha, so alpha-only images take on the color.
        /// </summary>
        public void DrawNinePatchBitmapWithCoords(Canvas canvas, Bitmap bitmapToStretch, float x, float y, int top, int left, int rightCoord, int bottomCoord, SizeF requestedSize, System.Drawing.Color? colorForAlphaImages) {
            var frame = new RectF(x, y, x+requestedSize.Width, y+requestedSize.Height);
            var ninePatch = CreateNinePatch(
                bitmapToStretch,
                top,
                left,
                bottomCoord, rightCoord);
            if (colorForAlphaImages == null) {
                ninePatch.Draw(canvas, frame);
            }
            else {
                using (var p = new Paint()) {
                    var color = (System.Drawing.Color)colorForAlphaImages;
                    var androidColor = color.ToNative();
                    var cF = new LightingColorFilter(androidColor, androidColor);
                    p.SetColorFilter(cF);
                    // The filtered Draw overload needs an integer Rect, so the frame edges are
                    // truncated; 10.8 becomes 10.
                    var rectDest = new Android.Graphics.Rect((int)frame.Left, (int)frame.Top, (int)frame.Right, (int)frame.Bottom);
                    ninePatch.Draw(canvas,
                        rectDest, p);
                }
            }
        }

        public override void SetTransform(float x, float y) {
            return;
        }

        /// <summary>
        /// Wraps the bitmap in a NinePatch whose chunk comes from GetMemoryStream. The parameter
        /// order is top, left, bottom, right, and the caller passes its values in that order.
        /// </summary>
        private NinePatch CreateNinePatch(
            Bitmap bitmap,
            int top,
            int left,
            int bottom,
            int right
            ) {
            var memStream = GetMemoryStream(top, left, bottom, right);

            var ninePatch = new NinePatch(
                bitmap,
                memStream.ToArray(),
                "blah"
                );

            return ninePatch;
        }
        public override void DrawLinearGradient(System.Drawing.Color startColor, System.Drawing.Color endColor, PointF startPoint, PointF endPoint, RectangleF inRect) {
            // The gradient points are truncated to whole pixels. Clamp paints the area before
            // startPoint in startColor and the area past endPoint in endColor, and only inRect is
            // filled.
            var x0 = (int)startPoint.X;
            var y0 = (int)startPoint.Y;
            var x1 = (int)endPoint.X;
            var y1 = (int)endPoint.Y;
            var c0 = startColor.ToNative();
            var c1 = endColor.ToNative();
            var shader = new LinearGradient(x0, y0, x1, y1, c0, c1,
                Shader.TileMode.Clamp);
            using (var paint = new Paint()) {
                paint.SetShader(shader);
                _canvas.DrawRect(inRect.ToNative(), paint);
            }
        }
        /// <summary>
        /// Fills a fixed 84-byte buffer exactly: four single bytes, seven zero ints (28 bytes), the
        /// four bound ints (16 bytes) and nine ints of 1 (36 bytes). The stream wraps a fixed array
        /// and can't grow, so one more write would throw.
        /// </summary>
        private static System.IO.MemoryStream GetMemoryStream(
            int top, 
            int left, 
            int bottom, 
            int right
            ) {
            var ms = new System.IO.MemoryStream(new byte[84]);
            // Disposing the writer also closes the stream. MemoryStream.ToArray still returns the
            // bytes after closing, and CreateNinePatch relies on that.
            using (var sWriter = new System.IO.BinaryWriter(ms)) {
                sWriter.Write(new Byte[] { 0x01 });
                sWriter.Write(new Byte[] { 0x02 });
                sWriter.Write(new Byte[] { 0x02 });
                sWriter.Write(new Byte[] { 0x09 });
                sWriter.Write(0);
                sWriter.Write(0);
                sWriter.Write(0);
                sWriter.Write(0);
                sWriter.Write(0);
                sWriter.Write(0);
                sWriter.Write(0);
                //xRanges
                sWriter.Write(left);
                sWriter.Write(right);
                //yRanges
                sWriter.Write(top);
                sWriter.Write(bottom);
                //colors
                // xRangeStart, xRangeStop, yRangeStart, yRangeStop
                sWriter.Write(1);//c0
                sWriter.Write(1);
                sWriter.Write(1);
                sWriter.Write(1);
                sWriter.Write(1);
                sWriter.Write(1);
                sWriter.Write(1);
                sWriter.Write(1);
                sWriter.Write(1);
            }
            return ms;
        }
    }
}
