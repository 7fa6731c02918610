/*
 * Wraps an Android canvas in the shared TransformingGraphicsContext and keeps two reusable static
 * contexts, Instance and Alternate, that are lent out for drawing. GetWithCanvas takes one of
 * them. If its inner implementation holds no canvas, the translation is reset and the given canvas
 * is attached. If the shared one already holds a canvas, a fresh context is built around the
 * canvas instead. Dispose detaches the canvas, and that is what makes a shared context available
 * again, so every borrower must dispose when drawing ends.
 */
using System;

using Android.OS;
using Android.Text;
using Android.Graphics;
using Android.Content;
using Debug = Zenmerio.Common.Debugging.CommonDebug;
using Common = Zenmerio.Common;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Droid
    {
	class AndroidGraphics : TransformingGraphicsContext
		{
		static AndroidGraphics instance = new AndroidGraphics(null);
		public static AndroidGraphics Instance { get { return instance; } }
		static AndroidGraphics alternate = new AndroidGraphics(null);
		public static AndroidGraphics Alternate { get { return alternate; } }

		public override void Dispose()
			{
			SetCanvas(null);
			}

		public AndroidGraphicsImplementation InnerDroidContext { get { return InnerContext as AndroidGraphicsImplementation; } }
		
		/// <summary>
		/// Available means no canvas is attached, that is, the context is not currently lent out.
		/// </summary>
		public bool IsAvailable() { var android = InnerDroidContext; return android.GetCanvas() == null; }

		public static AndroidGraphics GetWithCanvas(Canvas canvas, Func<AndroidGraphics> getter)
			{
			var result = getter();
			if (Debug.ReturningAssert(result.IsAvailable()))
				{
				result.ResetTransform();
				result.SetCanvas(canvas);
				}
			else
                {
				// A context built here is not one of the shared two, so disposing it only detaches
				// its own canvas.
				result = new AndroidGraphics(canvas);
                }
			return result;
			}

		public static AndroidGraphics GetWithCanvas(Canvas canvas)
			{
			var g = GetWithCanvas(canvas, ()=>Instance);
			return g;
			}

		public static AndroidGraphics AlternateWithCanvas(Canvas canvas)
			{
			var g = GetWithCanvas(canvas, ()=>Alternate);
			return g;
			}

		/// <summary>
		/// Drops the translation, so drawing starts at the canvas origin.
		/// </summary>
		public void ResetTransform()
			{
			dx = 0;
			dy = 0;
			}

		public void SetCanvas(Android.Graphics.Canvas canvas)
			{
			var android = InnerDroidContext;
			android.SetCanvas(canvas);
			}

		public AndroidGraphics(Canvas canvas) : base(new AndroidGraphicsImplementation(canvas), true) { }
		}
	}
