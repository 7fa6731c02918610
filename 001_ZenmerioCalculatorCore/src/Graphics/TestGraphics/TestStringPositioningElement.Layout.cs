/*
 * Lays this element out in the available rectangle, then lays out its child inside TextFrame.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public partial class TestStringPositioningElement
	{

		public TestStringPositioningElement() : base(null)
		{
		}

		public const string staticText = "qzA";

		public override void Layout(RectangleF available)
		{
			base.Layout(available);
			// TextFrame is read after base.Layout, so the child gets the frame as it is after this
			// element's own layout.
			var tf = TextFrame;
			Child.Layout(tf);
		}
	}
}
