/*
 * Implements the shared GraphicsContext drawing calls on an Android Canvas held in _canvas, which
 * SetCanvas can replace. Path drawing is stateful: MoveTo and LineTo add segments to a
 * ManagedPointArray that a static field shares across instances. DrawPath strokes those segments
 * with the stored colour, blend mode and stroke width, then empties the buffer. DrawTextAtPoint
 * picks either a single DrawText call or a StaticLayout route for wrapping and underlines.
 * Nine-patch drawing turns inset thicknesses into coordinates and builds a NinePatch from a fixed
 * chunk written in code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Splat;
using Rect = Android.Graphics.Rect;
using Path = Android.Graphics.Path;
using Color = System.Drawing.Color;
using PointF = System.Drawing.PointF;

namespace Zenmerio.Droid
{
    //EntryCount: 200
    internal class AndroidGraphicsImplementation : GraphicsContext
    {
        /// <summary>
        /// Every drawing call uses this without a null check, so a canvas must be set through the
        /// constructor or SetCanvas before drawing.
        /// </summary>
        private Canvas _canvas { get; set; }
		public void SetCanvas(Canvas canvas)
		{
			_canvas = canvas;
		}

		public Canvas GetCanvas()
		{
			return _canvas;
		}
        /// <summary>
        /// Because this field is static, all instances share one point buffer. SetCanvas does not
        /// clear it, so a path begun on one context keeps its points when drawn on another.
        /// </summary>
        private static ManagedPointArray _Points;
		/// <summary>
		/// _BlendMode and _color are read only by DrawPath and DrawLine. The circle, ellipse and
		/// gradient calls take their colours from their own arguments.
		/// </summary>
		private BlendMode _BlendMode;
        private Android.Graphics.Color _color;

        private ManagedPointArray Points
        {
            get
            {
                if(_Points == null)
                {
                    _Points = new ManagedPointArray();
                }
                return _Points;
            }
        }

        public override void SetBlendMode(BlendMode mode)
        {
            _BlendMode = mode;
        }

        /// <summary>
        /// The stroke width applies to DrawPath, DrawLine and DrawCircle. The constructor starts it
        /// at 1.
        /// </summary>
        public override void SetStrokeWidth(float width)
        {
            StrokeWidth = width;
        }
	    
        public AndroidGraphicsImplementation(Canvas canvas)
        {
            _canvas = canvas;
            StrokeWidth = 1;
        }

        private float StrokeWidth { get; set; }

        public override void MoveTo(float x, float y)
	    {
	        var po = Points;
            po.MoveTo(x, y);
	    }

        public override void LineTo(float x, float y)
	    {
	        Points.LineTo(x,y );
	    }

        public override void DrawPath()
	    {
	        // If there has been no MoveTo or LineTo since the last Reset, there is nothing to
	        // stroke and no Paint is created.
	        var empty = Points.IsEmpty;
	        if (!empty)
	        {
                using (var p = new Paint())
                {
                    var sw = StrokeWidth;
                    p.StrokeWidth = sw;
                    var c = _color;
                    var mode = _BlendMode;
		            p.SetCoreBlendMode(mode, c);
	                p.SetStyle(Paint.Style.Stroke);
                    var po = Points;
	                var ptsIn = po.PointsForDrawing;
	                // The buffer holds one start point followed by each LineTo point written
	                // twice, so nFloats is 2 + 4k for k segments.
	                var pairCount = po.nFloats;
                    // DrawLines reads four floats per segment, so a count of nFloats-2 drops the
                    // trailing duplicate. For example, MoveTo(0,0), LineTo(10,0), LineTo(10,10)
                    // gives 0,0,10,0,10,0,10,10,10,10 with nFloats 10; count 8 draws (0,0)-(10,0)
                    // and (10,0)-(10,10). A lone MoveTo gives count 0 and draws nothing.
                    _canvas.DrawLines(ptsIn, 0 , pairCount-2 , p);
                    // Clearing the buffer means each DrawPath strokes only the points added since
                    // the previous DrawPath.
                    po.Reset();
                }
	        }
	    }

        private void DrawSimpleText(IAttributedString attributedString, PointF point)
		{
			using (Paint paint = new Paint())
			{
				var flags = paint.Flags;
				paint.Flags = flags | PaintFlags.LinearText;
				paint.PrepareToDraw(attributedString);
				var theText = attributedString.Text;
				// DrawText treats point.Y as the text baseline.
				_canvas.DrawText(attributedString.Text, point.X, point.Y, paint);
				CommonDebug.RecordOperationOnShortQueue("drawing", (object)theText);
			}
        }

        public void DrawComplexText(IAttributedString attributedText, PointF point, float maxWidth)
        {
            using (var paint = new Paint())
            {
                // The Paint is styled from the attributed string first, and TextPaint copies those
                // settings, so the layout measures and draws with the same font.
                paint.PrepareToDraw(attributedText);
                using (var textPaint = new TextPaint(paint))
                {
                    var text = attributedText.Text;
                    var styledText = new SpannableString(text);
                    var underline = attributedText.Underline;
                    if (underline != null)
                    {
                        var ranges = underline.GetRanges();
                        foreach (var r in ranges)
                        {
                            var begin = r.Item1;
                            // Range ends are inclusive but SetSpan takes an exclusive end, hence
                            // the +1. For example, range (2, 5) becomes SetSpan(…, 2, 6, 0).
                            var end = r.Item2 + 1;
                            // If SetSpan throws, for instance on a range outside the text, the
                            // exception goes to CommonDebug.BreakPoint. The loop then continues
                            // with the remaining ranges and the text still draws.
                            try
							{
								styledText.SetSpan(new UnderlineSpan(), begin, end, 0);
							}
                            catch (Exception ex)
                            {
                                string debugMessage = ExceptionAdditions.EverythingDebugString(ex);
                                CommonDebug.BreakPoint(debugMessage);
                            }
                        }
                    }
                    // The width is truncated to int, and the +1 keeps text measured at exactly
                    // maxWidth from wrapping. A NaN maxWidth, as happens when the only reason for
                    // this path is an underline, uses the text's own desired width instead.
                    var layoutWidth = Single.IsNaN(maxWidth)
                        ? (int)Math.Ceiling(Layout.GetDesiredWidth(styledText, textPaint))
                        : (int)maxWidth;
                    using (var layout = new StaticLayout(styledText, textPaint, 1 + layoutWidth,
                               Layout.Alignment.AlignNormal, 1.0f, 0.0f, false))
                    {
	                    var font = attributedText.GetFont(true);
	                    var ascent = this.Ascent(font);
		                
                        _canvas.Save();
                        // StaticLayout draws its first line from the top of the layout, while
                        // callers pass a baseline point as for DrawText. Shifting up by the font's
                        // ascent puts the first baseline at point.Y, and Save/Restore keep the
                        // shift from affecting later calls.
                        _canvas.Translate(point.X, point.Y - ascent);
                        layout.Draw(_canvas);
                        _canvas.Restore();
                    }
                }
            }

        }

        /// <summary>
        /// This clips later drawing to the ellipse inscribed in OuterRect and returns true in every
        /// case. The Save here has no matching Restore in this method, so the clip stays until a
        /// RestoreState pops it.
        /// </summary>
        public override bool ClipToPathImplementation(EllipticalClipPath corePath)
        {
			var canvas = _canvas;
			var rect = corePath.OuterRect;
			var path = new Path();
			path.AddOval(rect.ToNative(), Path.Direction.Ccw);
            canvas.Save();
			canvas.ClipPath(path);
			return true;
        }

        public override void SaveState()
        {
            _canvas.Save();
        }

        public override void RestoreState()
        {
            var c = _canvas;
            c.Restore();
        }

        public override void DrawRotatedText(IAttributedString attributedText, float x, float y, Double radians, float maxWidth=Single.NaN)
        {
            _canvas.Save();
            // Canvas.Rotate takes degrees, so π/2 radians becomes 90. The rotation turns about the
            // canvas origin, not about (x, y), so the point is read in the rotated frame.
            var degrees = (radians) * 180 / Math.PI;
            _canvas.Rotate((float)degrees);
            var pointToDraw = new PointF(x, y);
            DrawTextAtPoint(attributedText, pointToDraw, maxWidth);
            _canvas.Restore();
        }
        /// <summary>
        /// A new Paint fills by default, so this circle is solid; DrawCircle switches to Stroke to
        /// draw an outline.
        /// </summary>
        public override void DrawFilledCircle(Single x, Single y, Single radius, Color color)
        {
            
            using (var p = new Paint())
                
            {
                p.Color = color.ToNative();
                _canvas.DrawCircle(x, y, radius, p);
            }
        }
        public override void DrawCircle(Single x, Single y, Single radius, Color color)
        {
            using (var p = new Paint())
            {
                p.SetStyle(Paint.Style.Stroke);
                p.Color = color.ToNative();
                p.StrokeWidth = StrokeWidth;
                _canvas.DrawCircle(x, y, radius, p);
            }
        }
	    
        public override void DrawEllipseInRect(RectangleF rect, Color color)
        {
            using (var p = new Paint())
            {
                p.SetStyle(Paint.Style.Stroke);
                p.Color = color.ToNative();
                _canvas.DrawOval(rect.ToNative(), p);
            }
        }
	    
	    public override void DrawLine(Single x1, Single y1, Single x2, Single y2)
	    {
	        // The stored stroke width, colour and blend mode are read here, so the matching
	        // setters must be called before this method.
	        using (var p = new Paint())
	        {
                p.StrokeWidth = StrokeWidth;
	            var mode = _BlendMode;
	            p.SetCoreBlendMode(mode, _color);
                _canvas.DrawLine(x1, y1, x2, y2, p);
	        }
	    }

        public override void SetColor(Color color)
        {
            _color = color.ToNative();
        }

        public override void DrawTextAtPoint(IAttributedString attributedString, PointF point, Single maxWidth=Single.NaN)
        {
            // A NaN maxWidth means no wrapping. Only unwrapped text with no underline takes the
            // single DrawText route; a finite width such as 120, or any underline, goes through
            // DrawComplexText.
            var simple = Single.IsNaN(maxWidth);
            bool hasUnderline = attributedString.Underline != null;
            if (simple && !hasUnderline)
            {
                DrawSimpleText(attributedString, point);
            }
            else
            {
                DrawComplexText(attributedString, point, maxWidth);
            }
        }
        public override void DrawBitmap(Splat.IBitmap bitmap, Single x, Single y)
        {
            // The native drawable must be a BitmapDrawable, or the cast throws. With a null Paint
            // the bitmap is drawn unmodified, with (x, y) as its top-left corner.
            var drawable = bitmap?.ToNative();
            var theBitmap = ((BitmapDrawable)drawable).Bitmap;
            
            _canvas.DrawBitmap(theBitmap, x, y, null);
        }

        /// <summary>
        /// The bitmap stretched over baseRect, then moved by the transform (2 or 3 rows of x', y',
        /// 1 in screen pixels), which acts about baseRect's centre (the transform-the-cat element
        /// composes it so, to act about the math origin).
        /// </summary>
        public override void DrawBitmapWithTransform(Splat.IBitmap bitmap, RectangleF baseRect, MathNet.Numerics.LinearAlgebra.Matrix<double> transform)
        {
            var theBitmap = ((BitmapDrawable)bitmap.ToNative()).Bitmap;
            var matrix = new Android.Graphics.Matrix();
            // SetValues takes nine floats row by row. The first two rows come from transform, and
            // the last row is fixed at 0, 0, 1, so a third row in a 3-row transform is ignored.
            matrix.SetValues(new[] { (float)transform[0, 0], (float)transform[0, 1], (float)transform[0, 2],
                (float)transform[1, 0], (float)transform[1, 1], (float)transform[1, 2], 0f, 0f, 1f });
            float centreX = baseRect.Left + baseRect.Width / 2, centreY = baseRect.Top + baseRect.Height / 2;
            _canvas.Save();
            // Canvas operations act on drawn points in reverse order: each point is moved so the
            // centre sits at the origin, transformed, then moved back. As a result, a pure 90
            // degree rotation spins the bitmap in place rather than about the canvas corner.
            _canvas.Translate(centreX, centreY);
            _canvas.Concat(matrix);
            _canvas.Translate(-centreX, -centreY);
            _canvas.DrawBitmap(theBitmap, null, new RectF(baseRect.Left, baseRect.Top, baseRect.Right, baseRect.Bottom), null);
            _canvas.Restore();
        }

        static AndroidGraphicsImplementation()
        {
        }

        public override void DrawNinePatchBitmap(Splat.IBitmap bitmap, float x, float y, ThicknessF nonStretchThickness, SizeF requestedSize, Color? colorForAlphaImages)
        {
            var drawable = bitmap.ToNative();
            var theActualBitmapDrawable = drawable as BitmapDrawable;
            // The bitmap is skipped without drawing if its native form is not a BitmapDrawable or
            // if ReturningNullCheck returns false.
            if (theActualBitmapDrawable != null)
            {
                var theActualBitmap = theActualBitmapDrawable.Bitmap;
                if (theActualBitmap.ReturningNullCheck())
                { 
                    // Thicknesses are truncated to whole pixels, so 4.8 becomes 4.
                    var top = (int)nonStretchThickness.Top; 
                    var left = (int)nonStretchThickness.Left;
                    var bottom = (int)nonStretchThickness.Bottom;
                    var right = (int)nonStretchThickness.Right;
                    DrawNinePatchBitmap(_canvas, theActualBitmap, x, y, top,left,right,bottom, requestedSize, colorForAlphaImages);

                }
            }
        }
        public void DrawNinePatchBitmap(Canvas canvas, Bitmap bitmapToStretch, Single x, Single y, int top,int left, int right, int bottom, SizeF requestedSize, Color? colorForAlphaImages)
        {
            if (bitmapToStretch != null)
            {
                var width = bitmapToStretch.Width;
                var height = bitmapToStretch.Height;
                // Right and bottom arrive as inset thicknesses and are turned into coordinates
                // measured from the left and top. A 30 pixel wide bitmap with right inset 5 gives
                // rightCoord 25.
                var rightCoord = width - right;
                var bottomCoord = height - bottom;
                DrawNinePatchBitmapWithCoords(canvas, bitmapToStretch, x, y, top, left, rightCoord, bottomCoord, requestedSize, colorForAlphaImages);
            }
        }

        public void DrawNinePatchBitmapWithCoords(Canvas canvas, Bitmap bitmapToStretch, Single x, Single y, int top, int left, int rightCoord, int bottomCoord, SizeF requestedSize, Color? colorForAlphaImages)
        {
            if (bitmapToStretch != null)
            {
                var destRect = new RectF(x, y, x + requestedSize.Width, y + requestedSize.Height);
                // CreateNinePatch takes bottom before right, so the two coordinates are swapped
                // into its order here.
                var np = CreateNinePatch(bitmapToStretch, top, left, bottomCoord, rightCoord);
                if (colorForAlphaImages.HasValue)
                {
                    using (var p = new Paint())
                    {
						var dotNet = colorForAlphaImages.Value;
						var converted = dotNet.ToNative();
                        // LightingColorFilter sets each colour channel to source × c / 255 + c,
                        // clamped to 255, and leaves alpha unchanged. Using the same colour as
                        // both multiplier and offset turns a black pixel into exactly that colour,
                        // so an image whose shape lives in its alpha is tinted.
                        var alphaFilter = new LightingColorFilter(converted, converted);
                        p.SetColorFilter(alphaFilter);
                        // The NinePatch.Draw overload that takes a Paint needs an integer Rect, so
                        // the destination edges are truncated. Without a colour, the RectF
                        // overload is used unchanged.
                        var r = new Rect((int)destRect.Left, (int)destRect.Top, (int)destRect.Right, (int)destRect.Bottom);
                        np.Draw(canvas,r, p);
                    }
                }
                else
                {
                    np.Draw(canvas,destRect);
                }
            }
        }

        public override void SetTransform(float x, float y)
        {
        }

		/// <summary>
		/// Returns null when bitmap is null. The chunk comes from GetMemoryStream, with left,
		/// right, top and bottom written in that order.
		/// </summary>
		NinePatch CreateNinePatch(Bitmap bitmap, int top, int left, int bottom, int right)
		{
			NinePatch result = null;
			if (bitmap != null)
			{
				var memoryStream = GetMemoryStream(top, left, bottom, right);
				result = new NinePatch(bitmap, memoryStream.ToArray(), "blah");
			}

			return result;
		}

        public override void DrawLinearGradient(Color startColor, Color endColor, PointF startPoint, PointF endPoint, RectangleF inRect)
        {
            var startPointXCGPF = (int)startPoint.X;
            var startPointYCGPF = (int)startPoint.Y;
            var endPointXCGPF = (int)endPoint.X;
            var endPointYCGPF = (int)endPoint.Y;
            var startColorCG = startColor.ToNative();
            var endColorCG = endColor.ToNative();
            // Endpoints are truncated to whole pixels, and Clamp paints everything past the ends
            // in the end colours. For example, from (0,0) to (0,100) over a 200 pixel tall rect,
            // every row below y 100 is endColor. Only inRect is painted.
            var shader = new LinearGradient(startPointXCGPF, startPointYCGPF, endPointXCGPF, endPointYCGPF, startColorCG, endColorCG, Shader.TileMode.Clamp);
            var c = _canvas;
            var rect = inRect.ToNative();
            using (var p = new Paint())
            {
                p.SetShader(shader);
                c.DrawRect(rect, p);
            }
            
        }

		static MemoryStream GetMemoryStream(int top, int left, int bottom, int right)
		{
			// Writes four single bytes, seven zero ints, the four given ints and nine ints of 1.
			// That totals 4 + 28 + 16 + 36 = 84 bytes, which fills the buffer exactly; ToArray
			// still works after the writer closes the stream.
			var memStream = new MemoryStream(new byte[84]);
            using (var writer = new BinaryWriter(memStream))
            {

				writer.Write(new byte[] { 0x01 });
				writer.Write(new byte[] { 0x02 });
				writer.Write(new byte[] { 0x02 });
				writer.Write(new byte[] { 0x09 });
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);

				writer.Write(left);
				writer.Write(right);
				writer.Write(top);
				writer.Write(bottom);

				writer.Write(1);
				writer.Write(1);
				writer.Write(1);
				writer.Write(1);
				writer.Write(1);
				writer.Write(1);
				writer.Write(1);
				writer.Write(1);
				writer.Write(1);
            }
			return memStream;
		}
	}

    /// <summary>
    /// Keeps a reference to the bitmap the canvas draws into, so code holding only the canvas can
    /// reach it.
    /// </summary>
    public class BitmapReferenceCachingCanvas : Canvas
    {
        public Bitmap MyBitmap { get; set; }
        public BitmapReferenceCachingCanvas(Bitmap bitmap) : base(bitmap)
        {
            MyBitmap = bitmap;
        }
    }

	/// <summary>
	/// A growable float buffer laid out the way Canvas.DrawLines expects: a start point, then every
	/// LineTo point stored twice, so each four-float group is one segment.
	/// </summary>
	public class ManagedPointArray
	{
        private float[] _floats;
        private int _nFloats;
        private int _maxFloats;
        /// <summary>
        /// The threshold sits 20 below capacity, so growing once the count passes it leaves room
        /// for the four floats a LineTo writes.
        /// </summary>
        private int _checkFloats;

        public int nFloats { get { return _nFloats; } }
	    public ManagedPointArray()
        {
            _maxFloats = 4096;
            _checkFloats = _maxFloats - 20;
            _floats = new float[_maxFloats];
            _nFloats = 0;

        }

        public bool IsEmpty
        {
            get
            {
                return _nFloats == 0;
            }
        }

        /// <summary>
        /// On an empty buffer this writes the start point. Otherwise it overwrites the last point,
        /// which after a LineTo is the duplicate that begins the next segment, so the next LineTo
        /// starts a separate subpath. Nothing is appended, so no growth check is needed.
        /// </summary>
        public void MoveTo(float x, float y)
        {
            if (_nFloats == 0)
            {
                _floats[_nFloats] = x;
                _nFloats += 1;
                _floats[_nFloats] = y;
                _nFloats += 1;
            }
            else
            {
                _floats[_nFloats - 2] = x;
                _floats[_nFloats - 1] = y;
            }
        }

        private void CheckFloats()
        {
            // Doubles the capacity and copies the old contents. Starting at 4096 floats with
            // threshold 4076, a LineTo at nFloats 4078 grows the buffer to 8192 with threshold
            // 8172.
            if (_nFloats > _checkFloats)
            {
                _maxFloats *= 2;
                var oldFloats = _floats;
                _floats = new float[_maxFloats];
                _checkFloats = _maxFloats - 20;
                oldFloats.CopyTo(_floats, 0);
            }
        }

        public void LineTo(float x, float y)
        {
            // A LineTo with no start point acts as a MoveTo, so the first segment begins at the
            // next LineTo.
            if (_nFloats == 0)
            {
                MoveTo(x,y);
            }   
            else
            {
                CheckFloats();
                _floats[_nFloats] = x;
                _nFloats += 1;
                _floats[_nFloats] = y;
                _nFloats += 1;
                _floats[_nFloats] = x;
                _nFloats += 1;
                _floats[_nFloats] = y;
                _nFloats += 1;
            }
        }

        public void Reset()
        {
            // Only the count is cleared; the old floats stay until later points overwrite them.
            _nFloats = 0;
        }

        /// <summary>
        /// Returns the live backing array, whose length is the capacity rather than the point
        /// count. Reads must stop at nFloats, and the array is replaced when the buffer grows.
        /// </summary>
        public float[] PointsForDrawing
        {
            get
            {
                return _floats;
            }
        }

	}


}
