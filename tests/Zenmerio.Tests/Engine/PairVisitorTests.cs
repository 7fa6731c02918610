/*
 * Four ordered pairs of A and B are visited, and the result is each pair's two letters in argument
 * order, joined.
 */
using Xunit;
using Zenmerio.Calculator.Core.PairVisitors;

namespace Zenmerio.Tests.Engine {
	public class PairVisitorTests {
		[Fact]
		public void EachPairRunsTheOverloadOfBothTypesInOrder() {
			var visitor = new TestPairVisitor();
			visitor.VisitPair(new A(), new B());
			visitor.VisitPair(new B(), new A());
			visitor.VisitPair(new B(), new B());
			visitor.VisitPair(new A(), new A());
			Assert.Equal("ABBABBAA", visitor.Result);
		}
	}
}
