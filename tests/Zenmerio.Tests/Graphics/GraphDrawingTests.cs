using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;

namespace Zenmerio.Tests.Graphics
{
	/// <summary>
	/// Implicit plots join their pieces through NonemptyPath: a piece met end to end is added
	/// reversed, so the joined path keeps walking order and the shared point is not repeated.
	/// </summary>
	public class GraphDrawingTests
	{
		static List<PointD> Line(params double[] xs) => xs.Select(x => new PointD(x, 0)).ToList();

		[Fact]
		public void PieceMeetingTheEndIsAppendedReversed()
		{
			var path = new NonemptyPath(new PointD(0, 0), new PointD(1, 0));
			var result = path.TryJoin(Line(3, 2, 1));
			Assert.Equal(PathJoinResult.JoinedToPath, result);
			Assert.Equal(new double[] { 0, 1, 2, 3 }, path.Points.Select(p => p.X));
		}

		[Fact]
		public void PieceMeetingTheStartIsPrependedReversed()
		{
			var path = new NonemptyPath(new PointD(1, 0), new PointD(2, 0));
			var result = path.TryJoin(Line(1, 0, -1));
			Assert.Equal(PathJoinResult.JoinedToPath, result);
			Assert.Equal(new double[] { -1, 0, 1, 2 }, path.Points.Select(p => p.X));
		}
	}
}
