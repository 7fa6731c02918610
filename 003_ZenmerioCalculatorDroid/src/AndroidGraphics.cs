/*
 * Draws onto an Android canvas through the shared transforming graphics context, with the canvas
 * wrapped in AndroidGraphicsImplementation.
 */
using System.Drawing;

using Android.Views;

using Splat;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Droid
{
	class AndroidGraphics : TransformingGraphicsContext
	{
		public AndroidGraphics (Android.Graphics.Canvas canvas) : base (new AndroidGraphicsImplementation (canvas), true)
		{
		}	        
	}
}
