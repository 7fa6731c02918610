/*
 * Turns an arranged rectangle into frame layout parameters, using the rectangle's size as width
 * and height and its position as the left and top margins.
 */
using System.Drawing;

using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using Android.Content;
using Android.Views;

using Splat;

using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Droid
{
	public class FrameLayoutParamsAdditions
	{
		public FrameLayoutParamsAdditions()
		{
		}

        /// <summary>
        /// Values are truncated to ints, so (10.6, 20.2, 100.9, 50) gives width 100, height 50,
        /// left margin 10 and top margin 20. Existing FrameLayout parameters are changed in place
        /// and returned; any other kind, or null, is replaced by a new object.
        /// </summary>
        public static FrameLayout.LayoutParams FromRectangleF
            (RectangleF rect, ViewGroup.LayoutParams existing)
        {
            var Width = (int)rect.Width;
            var Height = (int)rect.Height;
            int LeftMargin = (int)rect.X;
            int TopMargin = (int)rect.Y;

            var result = existing as FrameLayout.LayoutParams;
            if (result == null)
            {
                result = new FrameLayout.LayoutParams(Width, Height);
            }
            else
            {
                result.Width = Width;
                result.Height = Height;
            }

            result.LeftMargin = LeftMargin;
            result.TopMargin = TopMargin;
            return result;
        }

        public static FrameLayout.LayoutParams FromElement(IElement source, 
                ViewGroup.LayoutParams recycleLayoutParams)
        {
            var arranged = source.Arranged;
            var isNaN = arranged.IsNaN();
            // A frame that is not a number becomes an empty rectangle, giving zero size at the
            // origin.
            var frame = isNaN ? RectangleF.Empty : arranged;
            var result = 
                FrameLayoutParamsAdditions.FromRectangleF(frame, recycleLayoutParams);
            return result;
        }
	}
}
