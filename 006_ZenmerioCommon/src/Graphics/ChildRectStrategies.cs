/*
 * Shared, read-only strategy instances for placing a child inside a parent rectangle. Each
 * proportional one passes an x then a y fraction, used for both its outer and inner pair, so
 * CenterLeft is (0, 0.5) and BottomRight is (1, 1).
 */
namespace Zenmerio.Common.Graphics
{
	public static class ChildRectStrategies
	{
		public static IChildRectStrategy Center { get; } = new ProportionalChildRectStrategy(0.5f, 0.5f);
		public static IChildRectStrategy TopLeft { get; } = new ProportionalChildRectStrategy(0, 0);
		public static IChildRectStrategy CenterLeft { get; } = new ProportionalChildRectStrategy(0, 0.5f);
		public static IChildRectStrategy BottomLeft { get; } = new ProportionalChildRectStrategy(0, 1);
		public static IChildRectStrategy TopCenter { get; } = new ProportionalChildRectStrategy(0.5f, 0);
		public static IChildRectStrategy BottomCenter { get; } = new ProportionalChildRectStrategy(0.5f, 1);
		public static IChildRectStrategy TopRight { get; } = new ProportionalChildRectStrategy(1, 0);
		public static IChildRectStrategy CenterRight { get; } = new ProportionalChildRectStrategy(1, 0.5f);
		public static IChildRectStrategy BottomRight { get; } = new ProportionalChildRectStrategy(1, 1);
		/// <summary>
		/// Ignores the child's size and returns the parent rectangle as is.
		/// </summary>
		public static IChildRectStrategy ParentRect { get; } = new PassedInChildRectStrategy();
	}
}
