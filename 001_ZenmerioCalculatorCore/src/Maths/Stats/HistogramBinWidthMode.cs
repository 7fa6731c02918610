/*
 * Whether the histogram bin width is chosen automatically or fixed.
 */
namespace Zenmerio.Calculator.Core.Maths.Stats
{
	public enum HistogramBinWidthMode 
	{
		Automatic,
		Fixed
	}
}
