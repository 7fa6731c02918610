/*
 * Checks three helpers from the common library: a time span rendered in words, a line segment's
 * distance to a point and whether it crosses a rectangle, and a ManagedList that calls back on
 * each add and on a full re-run. Each test builds its own input, so no state is shared between
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Xunit;
using Zenmerio.Common;
using Zenmerio.Common.Collections;

namespace Zenmerio.Tests.Common {
	public class CommonHelpersTests {
		/// <summary>
		/// 119000 ms is 1.98 minutes yet is expected as "1 minute", and 36 hours as "1 day": the
		/// text keeps the whole unit and drops the fraction rather than rounding it up.
		/// </summary>
		[Theory]
		[InlineData(0, "just now")]
		[InlineData(250, "250 ms")]
		[InlineData(119000, "1 minute")]
		[InlineData(36 * 3600000.0, "1 day")]
		public void TimeSpansReadInTheLargestWholeUnit(double ms, string expected) {
			Assert.Equal(expected, TimeSpan.FromMilliseconds(ms).ToHumanFriendlyString());
		}

		[Fact]
		public void LineDistanceAndRectangleCrossing() {
			var line = new LineF(0, 0, 10, 0);
			Assert.Equal(4f, line.DistanceFrom(new PointF(3, 4)), 3);
			// The first rectangle spans y from -1 to 1 and so straddles the segment on y = 0; the
			// second spans y from 1 to 3 and never reaches it.
			Assert.True(line.IntersectsInteriorOfRect(new RectangleF(1, -1, 2, 2)));
			Assert.False(line.IntersectsInteriorOfRect(new RectangleF(1, 1, 2, 2)));
		}

		[Fact]
		public void ManagedListOperatesOnAddsAndClampsReads() {
			var seen = new List<string>();
			// The second argument receives each item with its index, and the third receives each
			// item when a reset is asked for; seen records both, in order.
			var list = new ManagedList<string>(null, (s, i) => seen.Add(s + i), s => seen.Add("reset " + s), new List<string>());
			list.Add("a");
			list.Add("b");
			Assert.Equal(new[] { "a0", "b1" }, seen);
			// Index 7 lies past the end, yet "b" is expected: reads are clamped to the last item.
			Assert.Equal("b", list[7]);
			seen.Clear();
			list.OperateAll(resetFirst: true);
			Assert.Equal(new[] { "reset a", "reset b", "a0", "b1" }, seen);
		}
	}
}
