/*
 * Stacks a title bar above a content element inside one bordered element. Measuring sizes the bar
 * against the full space and gives the content whatever height is left. Arranging then lays the
 * bar across the top at its measured height and puts the content directly below it. This means
 * Measure must run before arranging. GetOrCreate lets callers reuse an existing wrapper by
 * swapping in a new bar and content.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class TitleBarAndScreenContentWrapperElement : BorderedElement, IGetContentElement
	{
		public TitleBarAndScreenContentWrapperElement(TitleBarElement bar, IElement content)
		{
			TitleBar = bar;
			Content = content;
		}

		public TitleBarElement TitleBar { get; set; }

		private IElement _Content;

		public IElement Content {
			get {
				return _Content;
			}
			set {
				// Assigning the same instance again does nothing, so a recycled wrapper does not
				// re-parent content it already owns.
				if (value != _Content) {
					_Content = value;
					value.SetParent(this);
				}
			}
		}

		/// <summary>
		/// The bar is measured with the full available size, and its measured height is then
		/// subtracted: 500 high with a 40 high bar leaves the content 460.
		/// </summary>
		public override void MeasureChildren(SizeF internalAvailable)
		{
			var bar = TitleBar;
			bar.Measure(internalAvailable);
			var titleBarH = bar.Measured.Height;
			var remainingH = internalAvailable.Height - titleBarH;
			var w = internalAvailable.Width;
			Content.Measure(new SizeF(w, remainingH));
		}

		/// <summary>
		/// A non-null recycleMe is reused by replacing its bar and content rather than building a
		/// new element.
		/// </summary>
		public static TitleBarAndScreenContentWrapperElement GetOrCreate(TitleBarElement bar, IElement content, TitleBarAndScreenContentWrapperElement recycleMe)
		{
			if (recycleMe == null) {
				recycleMe = new TitleBarAndScreenContentWrapperElement(bar, content);
			} else {

				recycleMe.TitleBar = bar;
				recycleMe.Content = content;

			}
			return recycleMe;
		}

		/// <summary>
		/// This reads the bar's measured height, so it is only meaningful after MeasureChildren has
		/// run.
		/// </summary>
		public RectangleF TitleBarFrame(SizeF internalSize)
		{
			var w = internalSize.Width;
			var h = internalSize.Height;
			var titleBar = this.TitleBar;
			var titleBarH = titleBar.Measured.Height;
			var titleFrame = new RectangleF(
				new PointF(0, 0),
				new SizeF(w, titleBarH));
			return titleFrame;
		}

		/// <summary>
		/// The content starts at the bar's height and takes the rest, e.g. 500 high with a 40 bar
		/// gives y 40 and height 460.
		/// </summary>
		public RectangleF ContentFrame(SizeF internalSize, RectangleF titleBarFrame)
		{
			var titleBarH = titleBarFrame.Height;
			var w = internalSize.Width;
			var h = internalSize.Height;
			var remainingH = h - titleBarH;
			var contentFrame = new RectangleF(
				new PointF(0, titleBarH),
				new SizeF(w, remainingH));
			return contentFrame;
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var content = this.Content;
			var titleBar = this.TitleBar;
			var titleFrame = TitleBarFrame(internalSize);
			var contentFrame = ContentFrame(internalSize, titleFrame);
			titleBar.Arrange(titleFrame);
			content.Arrange(contentFrame);
		}

		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var titleBar = this.TitleBar;
			var content = this.Content;
			var ret = new List<IElement>() { titleBar, content };
			return ret;
		}

		/// <summary>
		/// Only the content receives the same rectangle as this element. The title bar is not
		/// prepared here.
		/// </summary>
		public override void PrepareToLayout(RectangleF rect)
		{
			base.PrepareToLayout(rect);
			var content = this.Content;
			content.PrepareToLayout(rect);
		}

		public Framework.IElement GetContentElement()
		{
			return Content;
		}
	}
}
