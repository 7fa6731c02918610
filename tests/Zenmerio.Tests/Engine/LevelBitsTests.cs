using System.Linq;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.Engine {
	public class LevelBitsTests {
		[Fact]
		public void DefaultLevelsListSetsItsRanges() {
			// GuessMyFunctionGameStatics.DefaultLevelsString
			var bits = "0-6 8-10 12-14 16".Decode();
			var set = Enumerable.Range(0, bits.Length).Where(i => bits[i]);
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 8, 9, 10, 12, 13, 14, 16 }, set);
			Assert.Null("3-1".Decode());
		}

		[Fact]
		public void RandomLevelIsASetOneOrMinusOne() {
			Assert.Equal(2, BitArrayAdditions.FromString(" 001").RandomOnIndex());
			Assert.Equal(-1, BitArrayAdditions.FromString(" 000").RandomOnIndex());
			var picked = BitArrayAdditions.FromString("0101").RandomOnIndex();
			Assert.Contains(picked, new[] { 1, 3 });
		}
	}
}
