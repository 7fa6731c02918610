/*
 * Stacks a screen's content above an optional ad in a vertical LinearLayout. The constructor adds
 * the content container first and the ad wrapper second, so the ad sits below the content. WantsAd
 * decides whether an ad appears: the screen context answers, but devices below JellyBeanMr2 always
 * get False. DestroyAd and CreateAdWrapper run both when called directly and when the DestroyAd
 * and CreateAd notifications arrive. Pause and resume reach the ad only while WantsAd is
 * definitely true.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using System.Drawing;
using Zenmerio.Common.Notifications;
using Splat;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
	public class AndroidAdAndContentLayout : LinearLayout, IGetNativeObject
	{
		public AdContainerLayout AdContainer { get; set; }
		public FuzzyBool WantsAd
		{
			get
			{
				var context = ScreenContext;
				var wantsAd = context.WantsAd();

				// API levels below 18 never show an ad, whatever the screen context asks for.
				if (Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr2)
				{
					wantsAd = FuzzyBool.False;
				}

				return wantsAd;
			}
		}

		public IScreenContext ScreenContext { get; set; }

		AndroidElementContainerLayout _ContentView;
		public INativeElement NativeElement
		{
			get
			{
				INativeElement result = null;
				var contentView = ContentView;
				if (contentView != null)
				{
					result = contentView.NativeView;
				}
				return result;
			}
		}
		public AndroidElementContainerLayout ContentView
		{
			get
			{
				return _ContentView;
			}
		}
		public View ContentViewContent
		{
			get
			{
				var container = ContentView;
				// This needs a content view. _ContentView is null between RemoveContentView and
				// the next CreateContentView.
				var content = container.View;
				return content;
			}
		}

		public void RemoveContentView()
		{
			var toGo = ContentView;
			RemoveView(toGo);
			_ContentView = null;
		}

		public void CreateContentView()
		{
			var screen = Context;
			var scrollView = new AndroidScreenContextElementContainerLayout(screen, ScreenContext);
			_ContentView = scrollView;
			var layoutParams = new LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
			// Weight 1 with WrapContent height lets the content take whatever height the ad
			// wrapper leaves over.
			layoutParams.Weight = 1.0f;
			scrollView.LayoutParameters = layoutParams;
			AddView(scrollView);
		}

		public void DestroyAd()
		{
			var wantsAd = WantsAd;
			// Only a definite False tears the ad down, so Maybe leaves an existing ad in place.
			// CreateAdWrapper likewise adds one only on a definite True.
			var noAdNeeded = (wantsAd == FuzzyBool.False);
			if (noAdNeeded)
			{
				var container = AdContainer;
				if (container != null)
				{
					// The ad is paused before it is destroyed. The container is detached only if
					// this layout still parents it, and AdContainer is cleared so later pause and
					// resume calls find nothing.
					container.Pause();
					container.DestroyAd();
					var handOff = container;
					var parent = handOff.Parent;
					if (parent == this)
					{
						RemoveView(container);
					}
					AdContainer = null;
				}
			}
		}

		public void CreateAdWrapper()
		{
			var wantsAd = WantsAd;
			var definitelyWantsAd = wantsAd.IsTrue();
			if (definitelyWantsAd)
			{
				var context = Context;
				var wrapper = new AdContainerLayout(context, (AppEnvironment.PlatformApp as AndroidApp).NewAdViewHolder());
				var layoutParams = new LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
				var mScreen = ScreenContext;
				var marginCM = mScreen.GetAdTopMarginCoefficient();
				// The margin is the screen context's coefficient times ScreenInch, the screen's
				// pixels per inch. For example, 0.05 × 320 gives a 16-pixel top margin.
				layoutParams.TopMargin = (int)(Screen.MainScreen.ScreenInch * marginCM);
				AddView(wrapper, layoutParams);
				// CreatePlainBackground runs after CreateAd because it adds nothing unless the
				// holder already has an ad view.
				wrapper.CreateAd();
				wrapper.CreatePlainBackground();
				AdContainer = wrapper;
			}
		}

		public void GrabBackgroundColorFromElement(IElement element)
		{
			System.Drawing.Color color = element.GetFirstNonTransparentBackgroundColor(Color.Transparent);
			var nativeColor = color.ToNative();
			SetBackgroundColor(nativeColor);
		}

		public void SetupNotifications()
		{
			var notificationCenter = WJNotificationCenter.DefaultCenter;
			// Each notification handler re-runs the same WantsAd checks as the direct calls, so a
			// notification can still leave the ad unchanged.
			notificationCenter.ConditionallyAddObserver(
				this,
				NotificationKey.DestroyAd,
				(nh) =>
				{
					DestroyAd();
				});
			notificationCenter.ConditionallyAddObserver(
				this,
				NotificationKey.CreateAd,
				(nh) =>
				{
					CreateAdWrapper();
				});
		}

		public void BecomeFocusable()
		{
			Focusable = true;
			FocusableInTouchMode = true;
			Clickable = true;
		}

		public AndroidAdAndContentLayout(global::Android.Content.Context context, IScreenContext screenContext) : base(context)
		{
			ScreenContext = screenContext;
			BecomeFocusable();

			Orientation = Android.Widget.Orientation.Vertical;

			CreateContentView();
			CreateAdWrapper();

			SetupNotifications();
		}

		public void PauseAd()
		{
			var needsAd = WantsAd;
			var hasAd = needsAd.IsTrue();
			if (hasAd)
			{
				var wrapper = AdContainer;
				if (wrapper != null)
				{
					wrapper.Pause();
				}
			}
		}

		public void Pause()
		{
			PauseAd();
		}

		public void ResumeAd()
		{
			var needsAd = WantsAd;
			var hasAd = needsAd.IsTrue();
			if (hasAd)
			{
				var wrapper = AdContainer;
				// AdContainer is null when no wrapper was made or DestroyAd cleared it.
				wrapper?.Resume();
			}
		}

		public void Resume()
		{
			ResumeAd();
		}

		public object GetNativeObject()
		{
			return this;
		}
	}
}
