/*
 * Abstract drawing surface that subclasses implement, plus a small factory for clip shapes.
 * Clipping uses double dispatch: ClipToPath asks the shape to call back into
 * ClipToPathImplementation with its concrete type. The base overloads report false, so a subclass
 * opts in by overriding the overload for a shape it supports. The transform, matrix-bitmap and
 * dispose hooks are empty by default.
 */
using System.Drawing;

using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using MathNet.Numerics.LinearAlgebra;
using Splat;
using System;

namespace Zenmerio.Common.Graphics
{
	public static class ClipPaths
	{
		public static IClipPath EllipseInRect(RectangleF rect)
		{
			return new EllipticalClipPath(rect);
		}
	}

	public abstract class GraphicsContext : IDisposable, IGetGraphicsContext
	{
		#region Required methods

		public abstract void DrawLinearGradient(Color startColor, Color endColor, PointF startPoint, PointF endPoint, RectangleF inRect);
		public abstract void DrawLine(float x1, float y1, float x2, float y2);

		public abstract void MoveTo(float x, float y);
		public abstract void LineTo(float x, float y);
		public abstract void DrawPath();
		public abstract void DrawTextAtPoint(IAttributedString attributedString, PointF point, float maxWidth = float.NaN);
		public abstract void SetColor(Color color);
		public abstract void DrawBitmap(IBitmap bitmap, float x, float y);
		public abstract void SetTransform(float x, float y);
		public abstract void DrawFilledCircle(float x, float y, float radius, Color color);

		public abstract void DrawCircle(float x, float y, float radius, Color color);

		public abstract void DrawEllipseInRect(RectangleF rect, Color color);

		public abstract void DrawNinePatchBitmap(IBitmap bitmap, float x, float y, ThicknessF nonStretchThickness, SizeF requestedSize, Color? colorForAlphImages);

		public abstract void SetStrokeWidth(float width);

		public abstract void DrawRotatedText(IAttributedString attributedText, float x, float y, double radians, float maxWidth = float.NaN);

		public abstract void SetBlendMode(BlendMode mode);

		public abstract void SaveState();
		public abstract void RestoreState();
		#endregion
		#region Concrete methods

		/// <summary>
		/// Lets a context be passed wherever an IGetGraphicsContext is expected.
		/// </summary>
		public GraphicsContext GetGraphicsContext()
		{
			return this;
		}

		/// <summary>
		/// Draws nothing unless overridden.
		/// </summary>
		public virtual void DrawBitmapWithTransform(IBitmap bitmap, RectangleF baseRect, Matrix<double> transform)
		{
		}

		#region Debugging
		public override string ToString()
		{
			return ObjectNamer.NameForObject(this);
		}
		#endregion

		public virtual void Dispose()
		{

		}

		#endregion

		/// <summary>
		/// Reports false here; a subclass that can clip overrides it.
		/// </summary>
		public virtual bool CanClip(IClipPath path = null) => false;
		/// <summary>
		/// A null path gives false; otherwise the result is whatever the shape's dispatch back into
		/// this context reports.
		/// </summary>
		public virtual bool ClipToPath(IClipPath path)
		{
			var clipped = false;
			if (null != path)
			{
				clipped = path.CallClipToPath(this);
			}

			return clipped;
		}

		/// <summary>
		/// Fallback for shapes with no dedicated overload; it never clips in the base.
		/// </summary>
		public virtual bool ClipToPathImplementation(IClipPath unresolvedPath) => false;

		public virtual bool ClipToPathImplementation(EllipticalClipPath corePath) => false;

		#region Transform

		public virtual void SetTransform(PointF point)
		{
			this.SetTransform(point.X, point.Y);
		}

		public virtual void ComposeTransform(ScaledTranslation transform)
		{

		}

		/// <summary>
		/// Wraps the offsets in a ScaledTranslation and defers to the virtual overload, which does
		/// nothing in the base.
		/// </summary>
		public void ComposeTransform(float x, float y)
		{
			ComposeTransform(new ScaledTranslation(x, y));
		}

		public virtual void PopTransform()
		{

		}

		public virtual void PushTransform(ScaledTranslation transform)
		{
		}
		#endregion
	}
}
