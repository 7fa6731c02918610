/*
 * Shared padding with a single nonzero side of 0.2, from ProportionalThicknessCM.
 */
namespace Zenmerio.Common.Graphics
{
	static class Paddings
	{
		public static ThicknessF FixedWidthElementPairLeftPadding { get; } = ThicknessF.ProportionalThicknessCM(0, 0, 0.2f, 0);
	}
}
