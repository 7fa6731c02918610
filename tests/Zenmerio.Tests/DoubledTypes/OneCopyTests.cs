using System;
using System.Linq;
using Xunit;
using Zenmerio.Common.Maths;

namespace Zenmerio.Tests.DoubledTypes {
	/// <summary>
	/// Issue 5: each doubled type builds once. InvalidationType stays twice on purpose: the Core class
	/// (InvalidationTypes.Now, InvalidationTypeForChildren) and the Common flags enum are two different types.
	/// </summary>
	public class OneCopyTests {
		static readonly string[] TwoOnPurpose = { "InvalidationType" };

		[Fact]
		public void NoTopLevelTypeNameIsBuiltTwice() {
			var doubled = typeof(BigDecimal).Assembly.GetTypes()
				.Where(t => !t.IsNested && t.Namespace != null && t.Namespace.StartsWith("Zenmerio") && !t.Name.StartsWith("<"))
				.GroupBy(t => t.Name)
				.Where(g => g.Count() > 1 && !TwoOnPurpose.Contains(g.Key))
				.Select(g => g.Key + ": " + string.Join(", ", g.Select(t => t.Namespace)))
				.ToList();
			Assert.Empty(doubled);
		}
	}
}
