/*
 * Picks the fragment for a screen context: simple web views get the web fragment, and every other
 * type gets the general one.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Droid {
	public static class AndroidFragmentFactory
	{
		public static AndroidScreenContextFragment FromScreenContext(IScreenContext context){
			var contextType = context.GetScreenContextType ();
			switch (contextType) {
			case ScreenContextType.SimpleWebView:
				return new AndroidWebScreenContextFragment (context);
			default:
				return new AndroidScreenContextFragment (context);
			}
		}
	}
}
