/*
 * Checks that NestedLists fills rows in entry order and rejects entry counts that do not fit its
 * shape, that transposing pads short rows with the given filler, and that a level string writes
 * back unchanged after decoding.
 */
using System;
using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;

namespace Zenmerio.Tests.Engine {
	public class NestedListsTests {
		[Fact]
		public void EntriesFillRowsInOrderAndAShortFillThrows() {
			// The first argument, 2, gives two rows, and the six entries after it fill them three
			// at a time.
			var rows = NestedLists.BuildRectangular(2, 1, 2, 3, 4, 5, 6);
			Assert.Equal(new[] { 1, 2, 3 }, rows[0]);
			Assert.Equal(new[] { 4, 5, 6 }, rows[1]);
			Assert.Equal(2, NestedLists.BuildSquare(1, 2, 3, 4).Count);
			Assert.Throws<ArgumentException>(() => NestedLists.BuildSquare(1, 2, 3));
			// Transposing pads short rows, as the stats copy and paste do.
			var columns = new[] { new[] { "a", "b" }, new[] { "c" } }.ListTranspose(() => "");
			Assert.Equal(new[] { "b", "" }, columns[1]);
		}

		[Fact]
		public void GameLevelsWriteBackInTheFormTheyAreRead() {
			const string levels = "0-6 8-10 12-14 16";
			Assert.Equal(levels, levels.Decode().GetLocalEncoding());
		}
	}
}
