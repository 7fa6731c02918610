using System.Collections.Generic;
using Xunit;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Tests.CommonUI
{
	public class LayoutArithmeticTests
	{
		[Fact]
		public void SplitProportionallyAddsUpToTheTotal()
		{
			Assert.Equal(new List<int> { 4, 3, 3 }, IntAdditions.SplitProportionally(10, 3));
			// 2.5 and 7.5: the tie goes to the earlier part.
			Assert.Equal(new List<int> { 3, 7 }, IntAdditions.SplitProportionally(10, new[] { 1f, 3f }));
			Assert.Equal(new List<int> { 0, 0 }, IntAdditions.SplitProportionally(10, new[] { 0f, 0f }));
		}

		[Fact]
		public void MultiplyAndRoundKeepsASmallPositiveLength()
		{
			Assert.Equal(0f, 0.4f.MultiplyAndRound(1f));
			Assert.Equal(1f, 0.4f.MultiplyAndRound(1f, true));
			Assert.Equal(0f, 0f.MultiplyAndRound(1f, true));
		}
	}
}
