using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.Purchase {
	public class RandomObjectTests {
		static IEnumerable<string> Makers() {
			yield return "kitten";
			yield return "matrices";
			yield return "summations";
		}

		[Fact]
		public void RandomObjectDrawsEveryEntryOfAYieldedSequenceAndNothingElse() {
			var seen = new HashSet<string>();
			for (int i = 0; i < 300; i++) {
				seen.Add(Makers().RandomObject());
			}
			Assert.Equal(Makers().OrderBy(s => s), seen.OrderBy(s => s));
		}

		[Fact]
		public void RandomObjectOfATakenPrefixStaysInThePrefix() {
			for (int i = 0; i < 100; i++) {
				Assert.NotEqual("summations", Makers().Take(2).RandomObject());
			}
		}
	}
}
