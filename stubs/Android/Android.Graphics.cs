// Stand-in for Android.Graphics: Color, Paint with deterministic text metrics (each character has a
// fixed advance, a fraction of the text size), Rect/RectF, Path, shaders and filters as plain values,
// Bitmap (a size, no pixels) and a Canvas that records what is drawn, in screen coordinates, instead
// of rasterising it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;

namespace Android.Graphics
{
	public struct Color : IEquatable<Color>
	{
		readonly uint _Argb;

		public Color (int argb) { _Argb = unchecked((uint)argb); }
		public Color (int r, int g, int b) : this (r, g, b, 255) { }
		public Color (int r, int g, int b, int a)
		{
			_Argb = ((uint)(a & 0xff) << 24) | ((uint)(r & 0xff) << 16) | ((uint)(g & 0xff) << 8) | (uint)(b & 0xff);
		}

		public byte A => (byte)(_Argb >> 24);
		public byte R => (byte)(_Argb >> 16);
		public byte G => (byte)(_Argb >> 8);
		public byte B => (byte)_Argb;

		public int ToArgb () => unchecked((int)_Argb);

		public static Color Argb (int a, int r, int g, int b) => new Color (r, g, b, a);

		public static implicit operator int (Color c) => c.ToArgb ();

		public static Color Black => new Color (unchecked((int)0xff000000));
		public static Color White => new Color (unchecked((int)0xffffffff));
		public static Color Gray => new Color (unchecked((int)0xff888888));
		public static Color Green => new Color (unchecked((int)0xff00ff00));
		public static Color Red => new Color (unchecked((int)0xffff0000));
		public static Color Blue => new Color (unchecked((int)0xff0000ff));
		public static Color Transparent => new Color (0);

		public bool Equals (Color other) => _Argb == other._Argb;
		public override bool Equals (object obj) => obj is Color c && Equals (c);
		public override int GetHashCode () => (int)_Argb;
		public static bool operator == (Color a, Color b) => a.Equals (b);
		public static bool operator != (Color a, Color b) => !a.Equals (b);
		public override string ToString () => "#" + _Argb.ToString ("x8");
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		FilterBitmap = 2,
		Dither = 4,
		UnderlineText = 8,
		StrikeThruText = 16,
		FakeBoldText = 32,
		LinearText = 64,
		SubpixelText = 128,
	}

	public class Typeface : Java.Lang.Object
	{
		Typeface (bool bold) { IsBold = bold; }
		public bool IsBold { get; }
		public static readonly Typeface Default = new Typeface (false);
		public static readonly Typeface DefaultBold = new Typeface (true);
	}

	public class ColorFilter : Java.Lang.Object { }

	public class PorterDuffColorFilter : ColorFilter
	{
		public PorterDuffColorFilter (Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
		public Color Color { get; }
		public PorterDuff.Mode Mode { get; }
	}

	public class LightingColorFilter : ColorFilter
	{
		public LightingColorFilter (int mul, int add) { Mul = mul; Add = add; }
		public int Mul { get; }
		public int Add { get; }
	}

	public class PorterDuff : Java.Lang.Object
	{
		public sealed class Mode : Java.Lang.Object
		{
			Mode (string name) { Name = name; }
			public string Name { get; }
			public static readonly Mode Screen = new Mode ("SCREEN");
			public static readonly Mode Multiply = new Mode ("MULTIPLY");
			public static readonly Mode SrcOver = new Mode ("SRC_OVER");
			public override string ToString () => Name;
		}
	}

	public class Shader : Java.Lang.Object
	{
		public sealed class TileMode : Java.Lang.Object
		{
			TileMode (string name) { Name = name; }
			public string Name { get; }
			public static readonly TileMode Clamp = new TileMode ("CLAMP");
			public static readonly TileMode Repeat = new TileMode ("REPEAT");
			public static readonly TileMode Mirror = new TileMode ("MIRROR");
		}
	}

	public class LinearGradient : Shader
	{
		public LinearGradient (float x0, float y0, float x1, float y1, Color color0, Color color1, Shader.TileMode tile)
		{
			X0 = x0; Y0 = y0; X1 = x1; Y1 = y1; Color0 = color0; Color1 = color1; Tile = tile;
		}
		public float X0 { get; } public float Y0 { get; } public float X1 { get; } public float Y1 { get; }
		public Color Color0 { get; } public Color Color1 { get; }
		public Shader.TileMode Tile { get; }
	}

	/// <summary>
	/// Paint with deterministic metrics: a character advances a fixed fraction of the text size (narrow
	/// letters less, wide letters more, bold 5% more); the ascent is -0.928 and the descent 0.244 of the size.
	/// </summary>
	public class Paint : Java.Lang.Object
	{
		public const float AscentRatio = -0.928f;
		public const float DescentRatio = 0.244f;

		public Paint () { Color = Color.Black; TextSize = 12f; }

		public Paint (PaintFlags flags) : this () { Flags = flags; }

		public Paint (Paint paint)
		{
			Color = paint.Color;
			TextSize = paint.TextSize;
			StrokeWidth = paint.StrokeWidth;
			Flags = paint.Flags;
			_Style = paint._Style;
			Typeface = paint.Typeface;
			ColorFilter = paint.ColorFilter;
			Shader = paint.Shader;
		}

		public Color Color { get; set; }
		public float TextSize { get; set; }
		public float StrokeWidth { get; set; }
		public PaintFlags Flags { get; set; }
		public Typeface Typeface { get; private set; } = Typeface.Default;
		public ColorFilter ColorFilter { get; private set; }
		public Shader Shader { get; private set; }

		Style _Style = Style.Fill;
		public Style GetStyle () => _Style;
		public void SetStyle (Style style) { _Style = style; }

		public void SetARGB (int a, int r, int g, int b) { Color = new Color (r, g, b, a); }
		public Typeface SetTypeface (Typeface typeface) { Typeface = typeface; return typeface; }
		public ColorFilter SetColorFilter (ColorFilter filter) { ColorFilter = filter; return filter; }
		public Shader SetShader (Shader shader) { Shader = shader; return shader; }

		public static float AdvanceRatio (char c)
		{
			if (c == ' ' || "il.,:;!'|".IndexOf (c) >= 0)
				return 0.25f;
			if ("fjrt()[]{}".IndexOf (c) >= 0)
				return 0.33f;
			if ("mwMW".IndexOf (c) >= 0)
				return 0.83f;
			if (char.IsUpper (c))
				return 0.65f;
			return 0.55f;
		}

		public float MeasureText (string text) => MeasureText (text, 0, text?.Length ?? 0);

		public float MeasureText (string text, int start, int end)
		{
			float width = 0;
			for (int i = start; i < end; i++)
				width += AdvanceRatio (text [i]);
			var bold = Typeface != null && Typeface.IsBold || Flags.HasFlag (PaintFlags.FakeBoldText);
			return width * TextSize * (bold ? 1.05f : 1f);
		}

		public float MeasureText (Java.Lang.ICharSequence text, int start, int end) => MeasureText (text.ToString (), start, end);

		public float Ascent () => AscentRatio * TextSize;
		public float Descent () => DescentRatio * TextSize;

		/// <summary>Ink bounds: from the cap height (0.72 of the size) down to the baseline, or to the descent when a character descends.</summary>
		public void GetTextBounds (string text, int start, int end, Rect bounds)
		{
			if (end <= start) {
				bounds.Set (0, 0, 0, 0);
				return;
			}
			var part = text.Substring (start, end - start);
			bool descends = part.IndexOfAny ("gjpqy,;()[]{}|".ToCharArray ()) >= 0;
			bounds.Set (0, -(int)Math.Ceiling (0.72f * TextSize), (int)Math.Ceiling (MeasureText (part)),
				descends ? (int)Math.Ceiling (DescentRatio * TextSize) : 0);
		}

		public FontMetricsInt GetFontMetricsInt ()
		{
			return new FontMetricsInt {
				Top = (int)Math.Floor (-1.06f * TextSize),
				Ascent = (int)Math.Floor (Ascent ()),
				Descent = (int)Math.Ceiling (Descent ()),
				Bottom = (int)Math.Ceiling (0.27f * TextSize),
			};
		}

		public class FontMetricsInt : Java.Lang.Object
		{
			public int Top { get; set; }
			public int Ascent { get; set; }
			public int Descent { get; set; }
			public int Bottom { get; set; }
			public int Leading { get; set; }
		}

		public sealed class Style : Java.Lang.Object
		{
			Style (string name) { Name = name; }
			public string Name { get; }
			public static readonly Style Fill = new Style ("FILL");
			public static readonly Style Stroke = new Style ("STROKE");
			public static readonly Style FillAndStroke = new Style ("FILL_AND_STROKE");
			public override string ToString () => Name;
		}
	}

	public class Rect : Java.Lang.Object
	{
		public Rect () { }
		public Rect (int left, int top, int right, int bottom) { Set (left, top, right, bottom); }
		public Rect (Rect r) : this (r.Left, r.Top, r.Right, r.Bottom) { }

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width () => Right - Left;
		public int Height () => Bottom - Top;
		/// <summary>
		/// Integer division truncates toward zero where Android shifts right, so for a negative sum
		/// the centre differs by one: left -3 and right 0 give -1 here and -2 on Android.
		/// </summary>
		public int CenterX () => (Left + Right) / 2;
		public int CenterY () => (Top + Bottom) / 2;

		public void Set (int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public bool Contains (int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
		public void Offset (int dx, int dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
		public void Inset (int dx, int dy) { Left += dx; Right -= dx; Top += dy; Bottom -= dy; }
		public override string ToString () => $"Rect({Left}, {Top} - {Right}, {Bottom})";
	}

	public class RectF : Java.Lang.Object
	{
		public RectF () { }
		public RectF (float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
		public float Width () => Right - Left;
		public float Height () => Bottom - Top;
		public float CenterX () => (Left + Right) / 2;
		public float CenterY () => (Top + Bottom) / 2;

		/// <summary>Sets dst to this rectangle with each side rounded to the nearest integer (halves up, as Java rounds).</summary>
		public void Round (Rect dst) => dst.Set ((int)Math.Floor (Left + 0.5f), (int)Math.Floor (Top + 0.5f), (int)Math.Floor (Right + 0.5f), (int)Math.Floor (Bottom + 0.5f));

		public override string ToString () => $"RectF({Left}, {Top}, {Right}, {Bottom})";
	}

	/// <summary>A path kept as its parts; only its bounds matter to the recording canvas.</summary>
	public class Path : Java.Lang.Object
	{
		readonly List<RectF> _Ovals = new List<RectF> ();

		public void AddOval (RectF oval, Direction dir) { _Ovals.Add (new RectF (oval.Left, oval.Top, oval.Right, oval.Bottom)); }

		public RectF ComputeBounds ()
		{
			if (_Ovals.Count == 0)
				return new RectF ();
			return new RectF (_Ovals.Min (o => o.Left), _Ovals.Min (o => o.Top), _Ovals.Max (o => o.Right), _Ovals.Max (o => o.Bottom));
		}

		public sealed class Direction : Java.Lang.Object
		{
			Direction (string name) { Name = name; }
			public string Name { get; }
			public static readonly Direction Cw = new Direction ("CW");
			public static readonly Direction Ccw = new Direction ("CCW");
		}
	}

	/// <summary>A bitmap of a size: the stand-in keeps no pixels (a Canvas on it records what is drawn).</summary>
	public class Bitmap : Java.Lang.Object
	{
		Bitmap (int width, int height) { Width = width; Height = height; }

		public int Width { get; }
		public int Height { get; }

		public static Bitmap CreateBitmap (int width, int height, Config config)
		{
			if (width <= 0 || height <= 0)
				throw new ArgumentException ("width and height must be > 0");
			return new Bitmap (width, height);
		}

		/// <summary>
		/// Ignores src and filter and returns a new blank bitmap of the destination size, whereas
		/// Android scales the source's pixels into it.
		/// </summary>
		public static Bitmap CreateScaledBitmap (Bitmap src, int dstWidth, int dstHeight, bool filter) => CreateBitmap (dstWidth, dstHeight, Config.Argb8888);

		/// <summary>Writes a PNG of the bitmap's size (its pixels are transparent: none are kept).</summary>
		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			Png.Write (stream, Width, Height);
			return true;
		}

		public sealed class Config : Java.Lang.Object
		{
			Config () { }
			public static readonly Config Argb8888 = new Config ();
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			CompressFormat () { }
			public static readonly CompressFormat Png = new CompressFormat ();
		}

		internal static Bitmap OfSize (int width, int height) => new Bitmap (width, height);
	}

	public static class BitmapFactory
	{
		/// <summary>Reads the size from a PNG's header; answers null (as Android does) for anything else.</summary>
		public static Bitmap DecodeStream (Stream stream)
		{
			var header = new byte [24];
			int read = 0;
			while (read < header.Length) {
				int n = stream.Read (header, read, header.Length - read);
				if (n <= 0)
					return null;
				read += n;
			}
			// Only the three letters of the PNG signature are checked, so JPEG, GIF, WebP and the
			// other formats Android decodes give null here. The size is read big-endian from the
			// IHDR width and height.
			if (header [1] != 'P' || header [2] != 'N' || header [3] != 'G')
				return null;
			int width = (header [16] << 24) | (header [17] << 16) | (header [18] << 8) | header [19];
			int height = (header [20] << 24) | (header [21] << 16) | (header [22] << 8) | header [23];
			return Bitmap.OfSize (width, height);
		}
	}

	static class Png
	{
		public static void Write (Stream stream, int width, int height)
		{
			stream.Write (new byte [] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			var ihdr = new byte [13];
			WriteInt (ihdr, 0, width);
			WriteInt (ihdr, 4, height);
			ihdr [8] = 8; ihdr [9] = 6;
			Chunk (stream, "IHDR", ihdr);
			var raw = new byte [height * (1 + 4 * width)];
			using (var ms = new MemoryStream ()) {
				using (var z = new System.IO.Compression.ZLibStream (ms, System.IO.Compression.CompressionLevel.Optimal, true))
					z.Write (raw);
				Chunk (stream, "IDAT", ms.ToArray ());
			}
			Chunk (stream, "IEND", new byte [0]);
		}

		static void WriteInt (byte [] b, int at, int v)
		{
			b [at] = (byte)(v >> 24); b [at + 1] = (byte)(v >> 16); b [at + 2] = (byte)(v >> 8); b [at + 3] = (byte)v;
		}

		static void Chunk (Stream s, string type, byte [] data)
		{
			var len = new byte [4];
			WriteInt (len, 0, data.Length);
			s.Write (len);
			var body = System.Text.Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
			s.Write (body);
			var crc = new byte [4];
			WriteInt (crc, 0, (int)Crc (body));
			s.Write (crc);
		}

		static uint Crc (byte [] data)
		{
			uint c = 0xffffffff;
			foreach (var b in data) {
				c ^= b;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xffffffff;
		}
	}

	public class NinePatch : Java.Lang.Object
	{
		public NinePatch (Bitmap bitmap, byte [] chunk, string srcName) { Bitmap = bitmap; Chunk = chunk; SrcName = srcName; }
		public Bitmap Bitmap { get; }
		public byte [] Chunk { get; }
		public string SrcName { get; }

		public void Draw (Canvas canvas, RectF location) => canvas.Record (DrawKind.NinePatch, null, location.Left, location.Top, location.Right, location.Bottom, null);

		public void Draw (Canvas canvas, Rect location, Paint paint) => canvas.Record (DrawKind.NinePatch, null, location.Left, location.Top, location.Right, location.Bottom, paint);
	}

	public enum DrawKind
	{
		Text,
		Line,
		Rect,
		Oval,
		Circle,
		Bitmap,
		NinePatch,
		Color,
	}

	/// <summary>One recorded drawing operation, in the coordinates of the canvas's target (the screen).</summary>
	public sealed class DrawOp
	{
		public DrawKind Kind { get; set; }
		public string Text { get; set; }
		/// <summary>Bounds on the target; for text, X/Y is the baseline origin and the bounds run from ascent to descent.</summary>
		public RectF Bounds { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public Color Color { get; set; }
		public float TextSize { get; set; }
		public override string ToString () => Kind + (Text != null ? " \"" + Text + "\"" : "") + $" at ({X:0.#}, {Y:0.#}) {Bounds}";
	}

	/// <summary>
	/// A canvas that records each drawing operation with its position on the target, after the current
	/// translation/rotation/scale; an operation wholly outside the current clip is not recorded.
	/// </summary>
	/// <summary>Stands in for android.graphics.Matrix: an affine transform set from its nine values.</summary>
	public class Matrix : Java.Lang.Object
	{
		internal Matrix3x2 Value = Matrix3x2.Identity;

		/// <summary>Scale x, skew x, translate x, skew y, scale y, translate y, then the perspective row (taken as 0 0 1).</summary>
		public void SetValues (float [] values) => Value = new Matrix3x2 (values [0], values [3], values [1], values [4], values [2], values [5]);
	}

	public class Canvas : Java.Lang.Object
	{
		readonly Stack<(Matrix3x2 matrix, RectF clip)> _Saved = new Stack<(Matrix3x2, RectF)> ();
		Matrix3x2 _Matrix = Matrix3x2.Identity;
		RectF _Clip;

		public Canvas () { }

		public Canvas (Bitmap bitmap)
		{
			Bitmap = bitmap;
			_Clip = new RectF (0, 0, bitmap.Width, bitmap.Height);
		}

		public Bitmap Bitmap { get; }

		public List<DrawOp> Ops { get; } = new List<DrawOp> ();

		public int SaveCount => _Saved.Count + 1;

		public int Save ()
		{
			_Saved.Push ((_Matrix, _Clip));
			return _Saved.Count;
		}

		public void Restore ()
		{
			if (_Saved.Count == 0)
				throw new InvalidOperationException ("Underflow in restore - more restores than saves");
			(_Matrix, _Clip) = _Saved.Pop ();
		}

		public void RestoreToCount (int saveCount)
		{
			while (_Saved.Count >= saveCount && _Saved.Count > 0)
				Restore ();
		}

		public void Translate (float dx, float dy) { _Matrix = Matrix3x2.CreateTranslation (dx, dy) * _Matrix; }
		public void Rotate (float degrees) { _Matrix = Matrix3x2.CreateRotation ((float)(degrees * Math.PI / 180)) * _Matrix; }
		public void Scale (float sx, float sy) { _Matrix = Matrix3x2.CreateScale (sx, sy) * _Matrix; }

		RectF Map (float left, float top, float right, float bottom)
		{
			var pts = new [] {
				Vector2.Transform (new Vector2 (left, top), _Matrix), Vector2.Transform (new Vector2 (right, top), _Matrix),
				Vector2.Transform (new Vector2 (left, bottom), _Matrix), Vector2.Transform (new Vector2 (right, bottom), _Matrix),
			};
			return new RectF (pts.Min (p => p.X), pts.Min (p => p.Y), pts.Max (p => p.X), pts.Max (p => p.Y));
		}

		public bool ClipRect (float left, float top, float right, float bottom)
		{
			var r = Map (left, top, right, bottom);
			_Clip = _Clip == null ? r : new RectF (Math.Max (_Clip.Left, r.Left), Math.Max (_Clip.Top, r.Top), Math.Min (_Clip.Right, r.Right), Math.Min (_Clip.Bottom, r.Bottom));
			return _Clip.Right > _Clip.Left && _Clip.Bottom > _Clip.Top;
		}

		public bool ClipRect (Rect rect) => ClipRect (rect.Left, rect.Top, rect.Right, rect.Bottom);

		public bool ClipPath (Path path)
		{
			// Clips to the path's bounding rectangle, so an oval path clips as its enclosing box
			// rather than as the oval shape Android would use.
			var b = path.ComputeBounds ();
			return ClipRect (b.Left, b.Top, b.Right, b.Bottom);
		}

		/// <summary>The current clip on the target, or null when nothing clips.</summary>
		public RectF ClipBounds => _Clip;

		internal void Record (DrawKind kind, string text, float left, float top, float right, float bottom, Paint paint, float x = float.NaN, float y = float.NaN)
		{
			var bounds = Map (left, top, right, bottom);
			if (_Clip != null && (bounds.Right < _Clip.Left || bounds.Left > _Clip.Right || bounds.Bottom < _Clip.Top || bounds.Top > _Clip.Bottom))
				return;
			var origin = float.IsNaN (x) ? new Vector2 (bounds.Left, bounds.Top) : Vector2.Transform (new Vector2 (x, y), _Matrix);
			Ops.Add (new DrawOp {
				Kind = kind, Text = text, Bounds = bounds, X = origin.X, Y = origin.Y,
				Color = paint?.Color ?? Color.Black, TextSize = paint?.TextSize ?? 0,
			});
		}

		public void DrawText (string text, float x, float y, Paint paint)
		{
			Record (DrawKind.Text, text, x, y + paint.Ascent (), x + paint.MeasureText (text), y + paint.Descent (), paint, x, y);
		}

		public void DrawLine (float startX, float startY, float stopX, float stopY, Paint paint)
		{
			Record (DrawKind.Line, null, Math.Min (startX, stopX), Math.Min (startY, stopY), Math.Max (startX, stopX), Math.Max (startY, stopY), paint);
		}

		/// <summary>Draws count/4 lines, each from four floats (x0, y0, x1, y1) starting at offset.</summary>
		public void DrawLines (float [] pts, int offset, int count, Paint paint)
		{
			for (int i = offset; i + 3 < offset + count && i + 3 < pts.Length; i += 4)
				DrawLine (pts [i], pts [i + 1], pts [i + 2], pts [i + 3], paint);
		}

		public void DrawRect (RectF rect, Paint paint) => Record (DrawKind.Rect, null, rect.Left, rect.Top, rect.Right, rect.Bottom, paint);
		public void DrawRect (Rect rect, Paint paint) => Record (DrawKind.Rect, null, rect.Left, rect.Top, rect.Right, rect.Bottom, paint);
		public void DrawRect (float left, float top, float right, float bottom, Paint paint) => Record (DrawKind.Rect, null, left, top, right, bottom, paint);
		public void DrawOval (RectF oval, Paint paint) => Record (DrawKind.Oval, null, oval.Left, oval.Top, oval.Right, oval.Bottom, paint);
		public void DrawCircle (float cx, float cy, float radius, Paint paint) => Record (DrawKind.Circle, null, cx - radius, cy - radius, cx + radius, cy + radius, paint);
		public void DrawBitmap (Bitmap bitmap, float left, float top, Paint paint) => Record (DrawKind.Bitmap, null, left, top, left + bitmap.Width, top + bitmap.Height, paint);
		/// <summary>The bitmap (or its src part) scaled into dst.</summary>
		public void DrawBitmap (Bitmap bitmap, Rect src, RectF dst, Paint paint) => Record (DrawKind.Bitmap, null, dst.Left, dst.Top, dst.Right, dst.Bottom, paint);
		/// <summary>Pre-concatenates the matrix: it applies to what is drawn before the current transform.</summary>
		public void Concat (Matrix matrix) { _Matrix = matrix.Value * _Matrix; }

		public void DrawColor (Color color)
		{
			var paint = new Paint { Color = color };
			var c = _Clip ?? new RectF (0, 0, Bitmap?.Width ?? 0, Bitmap?.Height ?? 0);
			Ops.Add (new DrawOp { Kind = DrawKind.Color, Bounds = c, X = c.Left, Y = c.Top, Color = color });
		}

		/// <summary>The texts drawn, top to bottom then left to right.</summary>
		public IEnumerable<DrawOp> Texts => Ops.Where (o => o.Kind == DrawKind.Text && !string.IsNullOrEmpty (o.Text)).OrderBy (o => Math.Round (o.Y)).ThenBy (o => o.X);
	}
}

namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
		public Rect Bounds { get; private set; } = new Rect ();
		public void SetBounds (int left, int top, int right, int bottom) { Bounds = new Rect (left, top, right, bottom); }
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;
		public abstract void Draw (Canvas canvas);

		int [] _State = new int [0];
		/// <summary>
		/// Returns true on every call and keeps the array as given. Android compares the new set
		/// with the old one and returns true only when the drawable reports a change, and the base
		/// Drawable reports none.
		/// </summary>
		public virtual bool SetState (int [] stateSet) { _State = stateSet ?? new int [0]; return true; }
		public int [] GetState () => _State;
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable () { }
		public ColorDrawable (Color color) { Color = color; }
		public Color Color { get; set; }

		public override void Draw (Canvas canvas)
		{
			if (Color.A != 0)
				canvas.DrawRect (Bounds, new Paint { Color = Color });
		}
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable (Bitmap bitmap) { Bitmap = bitmap; }
		/// <summary>
		/// The resources are ignored, so the intrinsic size is always the bitmap's pixel size.
		/// Android uses their density to scale that size from the bitmap's density.
		/// </summary>
		public BitmapDrawable (Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
		public Bitmap Bitmap { get; }
		public override int IntrinsicWidth => Bitmap?.Width ?? -1;
		public override int IntrinsicHeight => Bitmap?.Height ?? -1;
		public override void Draw (Canvas canvas)
		{
			if (Bitmap != null)
				canvas.Record (DrawKind.Bitmap, null, Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom, null);
		}
	}

	public class DrawableContainer : Drawable
	{
		protected Drawable CurrentDrawable { get; set; }
		public Drawable Current => CurrentDrawable;
		public override void Draw (Canvas canvas)
		{
			var d = CurrentDrawable;
			if (d != null) {
				d.SetBounds (Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom);
				d.Draw (canvas);
			}
		}
	}

	/// <summary>Picks the first added drawable whose state set the view's state holds all of.</summary>
	public class StateListDrawable : DrawableContainer
	{
		readonly List<(int [] states, Drawable drawable)> _States = new List<(int [], Drawable)> ();

		public void AddState (int [] stateSet, Drawable drawable)
		{
			_States.Add ((stateSet, drawable));
			SetState (GetState ());
		}

		public override bool SetState (int [] stateSet)
		{
			base.SetState (stateSet);
			var held = new HashSet<int> (GetState ());
			// Matching is plain containment. Android treats a negative id in a state set as a
			// state that must be absent, but here that negative id would have to be held
			// literally, so such an entry never matches a set of positive ids.
			CurrentDrawable = _States.FirstOrDefault (s => s.states.All (held.Contains)).drawable;
			return true;
		}
	}
}

namespace Android.Graphics.Drawables.Shapes
{
	public abstract class Shape : Java.Lang.Object { }
}
