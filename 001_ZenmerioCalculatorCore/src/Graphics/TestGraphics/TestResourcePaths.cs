
/*
 * Resource names for test images. These are writable static fields, not constants.
 */
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public static class TestResourcePaths
	{
		public static string StopSign = "Test.stop";
		public static string AlphaImage = "Test.fullversion";
	}
}
