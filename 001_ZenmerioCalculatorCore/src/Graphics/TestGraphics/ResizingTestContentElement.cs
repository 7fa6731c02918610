/*
 * A test element that splits its space into two stacked children: a red one on top and a green one
 * below. Each child gets the full width and half the height. Measuring uses the exact half;
 * arranging uses the rounded half.
 */
using System.Drawing;
using System.Collections.Generic;

using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public class ResizingTestContentElement : Element
	{
		public ResizingTestContentElement() : base(null)
		{
			Top = new Element (this);
			Bottom = new Element (this);
			Top.SetBackgroundColor (Color.Red);
			Bottom.SetBackgroundColor (Color.Green);
		}

		public IElement Top { get; set; }
		public IElement Bottom { get; set; }
		public override void MeasureChildren (SizeF internalAvailable)
		{
			var half = internalAvailable.Height / 2.0f;
			var width = internalAvailable.Width;
			var size = new SizeF (width, half);
			Top.Measure (size);
			Bottom.Measure (size);
		}

		public override void UnadjustedArrangeChildren (SizeF internalSize)
		{
			// The rounded half sets both the height of each child and the y position of the bottom
			// child. With a height of 101, measuring gives each child 50.5, while the arranged
			// halves together may come to one more or one less than 101.
			var halfHeight = (internalSize.Height / 2.0f).RoundToFloat();
			var width = internalSize.Width;
			var rect1 = new RectangleF (0, 0, width, halfHeight);
			var rect2 = new RectangleF (0, halfHeight, width, halfHeight);
			Top.Arrange (rect1);
			Bottom.Arrange (rect2);
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield return Top;
			yield return Bottom;
		}
	}
}
