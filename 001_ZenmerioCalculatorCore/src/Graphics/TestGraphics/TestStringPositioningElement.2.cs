using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public partial class TestStringPositioningElement
	{

		public TestStringPositioningElement()
		{
		}

		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var children = new List<IElement>() { Child };
			return children;
		}

		public const string staticText = "qzA";

		public override void Layout(RectangleF available)
		{
			// Base layout runs first. The child is then laid over the text's bounding box, which
			// comes from fixed coordinates, not from the available rectangle.
			base.Layout(available);
			var tf = TextFrame;
			Child.Layout(tf);
		}

		public override void Draw(GraphicsContext g)
		{
			base.Draw(g);
			var attrstr = this.AttributedText;
			var x = this.TextX;
			var y = this.TextY;
			var ts = this.Settings.TS;

			// Uses the same x and y as TextFrame, so the green box matches the child's frame. The
			// box is drawn before the text, so the text paints over it.
			var frame = ts.BoundingRectangle(attrstr, x, y);
			g.DrawRectangle (frame, Color.Green);

			g.DrawTextImplementation (attrstr, x, y);
		}
	}
}
