/*
 * Creates image elements under a parent, either from a resource path loaded through the current
 * app's calculator resource provider or from a prepared image source. Both take optional
 * non-stretch margins, which default to a default ThicknessF.
 */
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	public static class ImageElements
	{
		public static ImageElement FromPath(this IElement parent, string path, ThicknessF nonStretch = new ThicknessF()) {
			var source = new ImageLoadSource (path, AppType.Current.GetCalculatorResourceProvider ());
			return FromImageSource (parent, source, nonStretch);
		}
		public static ImageElement FromImageSource(IElement parent, ImageLoadSource source, ThicknessF nonstretch = new ThicknessF()) {
			return new ImageElement (parent, source, nonstretch);
		}
	}
}
