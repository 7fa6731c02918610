
/*
 * Holds a settable, shared desired size for tab bar icons.
 */
namespace Zenmerio.Calculator.Core
{
	public static class ImageMetrics
	{
		public static System.Drawing.Size TabBarIconDesiredSize { get; set; }
	}
}
