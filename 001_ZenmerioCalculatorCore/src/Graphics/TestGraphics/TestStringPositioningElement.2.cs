using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public class TestStringPositioningElement : Element
	{
		/// <summary>
		/// Created once on first use as a half-transparent grey element, so it shows where the text
		/// frame lies.
		/// </summary>
		private IElement Child
		{
			get
			{
				if (this._Child == null)
				{
					_Child = new Element();
					_Child.BackgroundColor = Color.FromArgb (127, 127, 127, 127);
				}
				return _Child;
			}
		}
		Element _Child;

		public TestStringPositioningElement()
		{
		}

		public override bool GetCanDraw()
		{
			return true;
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

		public PCLFont Font
		{
			get
			{
				// A new font is created on every read.
				var fontSize = 200f;
				var result = new PCLFont(fontSize);
				return result;
			}
		}

		public AttributedString AttributedText
		{
			get 
			{ 
				var result = new AttributedString(staticText, Font, Color.Red);
				return result;
			}
		}

		public float TextWidth
		{
			get
			{
				var ts = Settings.TS;
				var attrstr = AttributedText;
				var result = ts.BoundingWidth(attrstr);
				return result;
			}
		}

		public float TextMaxX
		{
			get
			{
				var result = 400f;
				return result;
			}
		}

		/// <summary>
		/// Right-aligns the text so that it ends at TextMaxX. For example, a width of 150 gives 400
		/// - 150 = 250.
		/// </summary>
		public float TextX
		{
			get
			{
				var maxx = TextMaxX;
				var textWidth = TextWidth;
				var result = maxx - textWidth;
				return result;
			}
		}

		public float TextY
		{
			get
			{
				var result = 200f;
				return result;
			}
		}

		public RectangleF TextFrame
		{
			get
			{
				var text = AttributedText;
				var x = TextX;
				var y = TextY;
				var ts = this.Settings.TS;
				var result = ts.BoundingRectangle(text, x, y);
				return result;
			}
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
