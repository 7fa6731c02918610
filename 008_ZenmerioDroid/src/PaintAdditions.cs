using System.Drawing;

using Common = Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

using AT = Android.Text;
using AM = Android.Graphics;
using GD = Android.Graphics.Drawables;

namespace Zenmerio.Droid
	{
	public static class PaintAdditions
		{
		public static void PrepareToDraw(this AM.Paint paint, Common.IAttributedString attributedString)
			{
			var color = attributedString.GetTextColor();
			paint.SetARGB(color.A, color.R, color.G, color.B);
			paint.SetFont(attributedString.GetFont(true));
			}

		/// <summary>
		/// Sets the bold or the default typeface, so a reused paint takes the font's weight.
		/// </summary>
		public static void SetFont(this AM.Paint paint, Common.CommonFont font)
			{
			paint.TextSize = font.GetPointSize();
			paint.SetTypeface(font.GetBold() ? AM.Typeface.DefaultBold : AM.Typeface.Default);
			}

		public static void SetCoreBlendMode(this AM.Paint p, Common.Graphics.BlendMode mode, AM.Color color)
			{
			p.SetColorFilter(null);
			switch (mode)
				{
				// Multiply currently draws the same as None. Only Screen adds a Screen colour
				// filter; any earlier filter is cleared first, so the other modes draw without one.
				case Common.Graphics.BlendMode.None:
				default:
					{
					p.Color = color;
					break;
					}
				case Common.Graphics.BlendMode.Multiply:
					{
					p.Color = color;
					break;
					}
				case Common.Graphics.BlendMode.Screen:
					{
					var filter = new AM.PorterDuffColorFilter(color, AM.PorterDuff.Mode.Screen);
					p.Color = color;
					p.SetColorFilter(filter);
					break;
					}
				}
			}
		}

	}
