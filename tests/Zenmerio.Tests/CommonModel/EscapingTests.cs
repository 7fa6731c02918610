/*
 * Checks that HumanFriendlyXToEmpty turns every sample cell, the empty one included, into
 * non-empty text without spaces that unescapes back to the same cell.
 */
using System.Collections.Generic;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.CommonModel {
	public class EscapingTests {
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
