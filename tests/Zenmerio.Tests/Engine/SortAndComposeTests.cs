using System;
using System.Collections.Generic;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.Engine {
	public class SortAndComposeTests {
		// The evaluator's argument sorting (UnevaluatedFunctionEvaluationVisitor) sorts by an int key
		// and relies on equal keys keeping their order.
		[Fact]
		public void SortByIntKeyIsStable() {
			var list = new List<string> { "b2", "a1", "c2", "d1" };
			list.Sort(s => s[1] - '0');
			Assert.Equal(new[] { "a1", "d1", "b2", "c2" }, list);
		}

		[Fact]
		public void SortByTextKeyIsOrdinal() {
			var list = new List<string> { "b", "B", "a" };
			list.Sort(s => s);
			Assert.Equal(new[] { "B", "a", "b" }, list);
		}

		[Fact]
		public void ComposeRunsFirstThenSecond() {
			Func<int, int> plusOne = x => x + 1;
			Assert.Equal("6", plusOne.Compose(x => (x * 2).ToString())(2));
		}
	}
}
