/*
 * A test element that lays out a content child alongside a blue bar of fixed height, placed
 * according to BarPosition. When the bar is on screen, the content gets the remaining height;
 * otherwise it gets the whole area. Measuring and arranging read the current BarPosition.
 * ChangeBarPosition moves both children at once, shifting the content by the change in its frame
 * origin.
 */
using System.Drawing;
using System.Collections.Generic;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public class ResizingTestElement : Element
	{
		public ResizingTestElement() : base(null)
		{
			CreateChildren ();
		}

		/// <summary>
		/// With a supplied content element, only the bar is created here. The parameterless
		/// constructor builds its own two-colored test content instead.
		/// </summary>
		public ResizingTestElement(IElement content) : base(null)
		{
			Content = content;
			CreateBar ();
		}

		public void CreateBar()
		{
			Bar = new ConcreteBorderedElement ();
			Bar.SetBackgroundColor (Color.Blue);
		}

		public void CreateChildren()
		{
			Content = new ResizingTestContentElement ();
			CreateBar ();
		}

		public IElement Bar { get; set; }
		public IElement Content { get; set; }

		/// <summary>
		/// The bar height is fixed at 100 regardless of the available size.
		/// </summary>
		public float GetBarHeight()
		{
			var ret = 100.0f;
			return ret;
		}


		public SizeF BarSize (SizeF internalAvailable)
		{
			var w = internalAvailable.Width;
			var h = GetBarHeight ();
			var ret = new SizeF (w, h);
			return ret;
		}

		public BarPositionType BarPosition { get; set; }

		public override void MeasureChildren (SizeF internalSize)
		{
			// With 300x800 available and the bar on screen, the bar is measured at 300x100 and the
			// content at 300x700. With the bar off screen, the content is measured at the full
			// 300x800.
			var barSize = BarSize (internalSize);
			var contentSize = GetContentSize (internalSize, BarPosition);
			Bar.Measure (barSize);
			Content.Measure (contentSize);
		}

		public RectangleF GetBarFrame(SizeF internalAvailable, BarPositionType positionType)
		{
			var height = GetBarHeight ();
			// The vertical position is delegated to the position type, which is given the bar
			// height and the total height.
			var y = positionType.GetBarY (height, internalAvailable.Height);
			var ret = 
				new RectangleF (0, y, internalAvailable.Width, height);
			return ret;
		}

		public SizeF GetContentSize (SizeF internalAvailable, BarPositionType positionType)
		{
			SizeF contentSize;
			var onScreen = positionType.IsOnScreen ();
			if (onScreen) {
				contentSize = new SizeF (internalAvailable.Width,
					internalAvailable.Height - GetBarHeight ());
			} else {
				contentSize = internalAvailable;
			}
			return contentSize;

		}

		public RectangleF GetContentFrame(SizeF internalAvailable, BarPositionType positionType)
		{
			var height = GetBarHeight ();
			var ret = positionType.GetContentFrame (internalAvailable, height);
			return ret;
		}

		public override void UnadjustedArrangeChildren (SizeF internalSize)
		{
			var positionType = BarPosition;
			var barFrame = GetBarFrame (internalSize, positionType);
			var contentFrame = GetContentFrame (internalSize, positionType);
			Bar.Arrange (barFrame);
			Content.Arrange (contentFrame);
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield return Content;
			yield return Bar;
		}


		/// <summary>
		/// Only the stored position changes here; the children keep their frames until the next
		/// arrange or a call to ChangeBarPosition.
		/// </summary>
		public void MoveBar (bool top, bool onScreen)
		{
			// The third argument to the lookup is always false here.
			var ret = BarPositionTypes.Get(top, onScreen, false);
			BarPosition = ret;
		}

		public bool BarIsTop()
		{
			return BarPosition.IsTop ();
		}

		public bool BarIsOnScreen()
		{
			return BarPosition.IsOnScreen ();
		}

		public void ChangeBarPosition(BarPositionType newPosition, 
		    bool setDisplayMode, 
		    Zenmerio.Common.Graphics.InvalidationType invalidation,
			PointF externalDXY = default(PointF))
		{
			// The old position is kept in a local before BarPosition is overwritten, because both
			// frames are needed to compute how far the content moves.
			var oldPosition = BarPosition;
			BarPosition = newPosition;
			// Both the old and new frames are computed for the element's current content size, so
			// the shift reflects only the change of position, not any resize.
			var size = ((IElement)this).ContentBounds ().Size;
			var oldContentFrame = GetContentFrame (size, oldPosition);
			var newContentFrame = GetContentFrame (size, newPosition);
			var newBarFrame = GetBarFrame (size, newPosition);

			//Move internal contents.
			var normalTranslation = newContentFrame.Location.Minus (oldContentFrame.Location);
			// The content moves by the difference between its frame origins plus the caller's
			// extra offset. For example, an origin change from (0,100) to (0,0) with externalDXY
			// (0,5) gives (0,-95).
			var translation = normalTranslation.Plus (externalDXY); //move them in again.
			var contentChild = Content;
			var barChild = Bar;
			contentChild.ReLayout(newContentFrame, setDisplayMode, invalidation, translation);
			// The bar is simply re-arranged in its new frame and its whole tree invalidated, while
			// the content is re-laid out with the translation.
			barChild.Arrange (newBarFrame);
			barChild.InvalidateAllTree (invalidation);
		}
	}
}
