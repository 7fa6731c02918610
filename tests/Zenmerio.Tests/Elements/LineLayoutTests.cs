/*
 * Lays out three bare layout nodes in one horizontal row through the generic line measure and
 * arrange helpers, then checks the widths and rectangles they get.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.MeasureFamily;

namespace Zenmerio.Tests.Elements
{
	/// <summary>
	/// A row of three layout nodes, 5 apart, inside 100 x 30 through the shared line helpers: the
	/// outer two ask for 20 across, the middle one (the slop) takes what is left.
	/// </summary>
	public class LineLayoutTests
	{
		static List<GenericLayoutNode> LayOutRow(int slopIndex)
		{
			var children = Enumerable.Range(0, 3).Select(_ => new GenericLayoutNode()).ToList();
			var row = new GenericLayoutNode(children.Cast<ILayoutNode>().ToList());
			var available = new SizeF(100, 30);
			var spacer = Spacers.Constant(5);
			// The measure lambda asks 20 across at the given height, and the slop child ends with
			// 100 − 20 − 20 − 2 × 5 = 50.
			MeasureFamilyLineHelpers.GenericMeasureChildrenLine(available, row.GetLayoutNodeChildren(),
				(s, e, i, n) => { e.Measure(new SizeF(20, s.Height)); return e.Measured; },
				SlopGetters.OneSlop(slopIndex), spacer, s => s.Width, s => s.Height, (f, v) => new SizeF(v, f));
			// Children go left to right with a gap of 5, so with the slop in the middle x runs 0,
			// 25, 80; the cross-offset lambda returns 0, so every top is 0.
			MeasureFamilyLineHelpers.GenericUnadjustedArrangeChildrenLine(row.GetLayoutNodeChildren(), available,
				spacer, s => s.Width, s => s.Height, (f, v) => new PointF(v, f), (outer, inner) => 0);
			return children;
		}

		[Fact]
		public void RowFillsTheGivenWidthWithGapsBetweenChildren()
		{
			var children = LayOutRow(1);
			Assert.Equal(new RectangleF(0, 0, 20, 30), children[0].Arranged);
			Assert.Equal(new RectangleF(25, 0, 50, 30), children[1].Arranged);
			Assert.Equal(new RectangleF(80, 0, 20, 30), children[2].Arranged);
		}

		[Fact]
		public void OnlyTheChildAtTheSlopIndexSharesTheRest()
		{
			var widths = LayOutRow(0).Select(c => c.Measured.Width).ToArray();
			Assert.Equal(new float[] { 50, 20, 20 }, widths);
		}
	}
}
