/*
 * Keeps a screen's content view alive across pauses. On pause, a content view that is an
 * AndroidLayout is detached and held in CacheWebView. The next CreateContentView reattaches that
 * cached view and lays its element tree out again instead of building a new view.
 */
using System.Drawing;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging; using UnhandledException=System.Exception;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Object=Java.Lang.Object;
namespace Zenmerio.Calculator.Droid
{
	public class AndroidWebScreenContextFragment : AndroidScreenContextFragment
	{
		public AndroidWebScreenContextFragment(IScreenContext context) : base(context)
		{
			ScreenContextType type = context.GetScreenContextType();

		}
		public AndroidLayout CacheWebView
		{
			get;
			set;
		}
		public override void OnPause()
		{
			AndroidAdAndContentLayout adAndContent = AdAndContentLayout;
			// Both lookups are null when no ad-and-content layout exists. The cast then also
			// yields null, so layout is never dereferenced.
			AndroidElementContainerLayout layout = adAndContent?.ContentView;
			View currentView = adAndContent?.ContentViewContent;
			var angularLayout = currentView as AndroidLayout;
			if (angularLayout != null)
			{
				CacheWebView = angularLayout;
				layout.RemoveView(currentView);
			}
			CallFragmentOnPause();
		}
		
		void UpdateWebViewState(AndroidLayout cache)
		{
			NativeTreeWalker.UpdateLayout(cache);
		}
		protected override View CreateContentView(AndroidElementContainerLayout layout)
		{
			View retval;
			AndroidLayout cache = CacheWebView;
			if (cache != null)
			{
				retval = cache;
				layout.SetElementLayout(cache);
				layout.AddView(cache);
				float width = layout.Width;
				float height = layout.Height;
				IElement element = GetElement();
				// The element tree is cleared and laid out again at the container's current size
				// before the native views are updated from it.
				element.ClearLayoutTree();
				var bounds = new RectangleF(0, 0, width, height);
				element.Layout(bounds);
				
				string s = element.ToStringTree();
				UpdateWebViewState(cache);
			}
			else
			{
				retval = base.CreateContentView(layout);
			}
			return retval;
		}
	}
}
