using System.Collections.Generic;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.CommonModel {
	public class CommonAdditionsTests {
		[Fact]
		public void AdjustSizeAddsAndDropsAtBothEnds() {
			var list = new List<int> { 1, 2, 3, 4 };
			ListAdditions.AdjustSize(list, 2, -1, () => 0);
			Assert.Equal(new[] { 0, 0, 1, 2, 3 }, list);
			ListAdditions.AdjustSize(list, -3, 1, () => 9);
			Assert.Equal(new[] { 2, 3, 9 }, list);
		}

		[Fact]
		public void NestedApplyGivesNullOnAFailingEntry() {
			var rows = new List<List<string>> { new List<string> { "1", "2" }, new List<string> { "x" } };
			Assert.Null(rows.NestedApply(s => int.TryParse(s, out var n) ? n : -1, n => n < 0).ToNestedList());
			Assert.Equal("{{1, 2}, {x}}", rows.ToNestedCommaSeparatedList(s => s, ", ", ParenTypes.CurlyBraces));
		}

		[Fact]
		public void CoalesceTakesTheFirstValueThatIsNotSpecial() {
			var sheets = new[] { float.NaN, 3f, 4f };
			Assert.Equal(3f, IEnumerableAdditions.Coalesce(sheets, v => v, float.IsNaN, () => 0f));
			Assert.Equal(0f, IEnumerableAdditions.Coalesce(new[] { float.NaN }, v => v, float.IsNaN, () => 0f));
			Assert.Equal("b", IEnumerableAdditions.Coalesce(new[] { null, "b" }, v => v, (string)null));
		}

		[Fact]
		public void HumanFriendlyEscapingKeepsCellsApartAndEmptyCellsVisible() {
			var escaping = CustomEscapings.HumanFriendlyXToEmpty;
			foreach (var cell in new[] { "", "X", "a b", "50%", "t\tab" }) {
				var escaped = escaping.Escape(cell);
				Assert.DoesNotContain(" ", escaped);
				Assert.NotEqual("", escaped);
				Assert.Equal(cell, escaping.Unescape(escaped));
			}
		}
	}
}
