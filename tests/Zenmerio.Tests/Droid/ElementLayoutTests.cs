using System.Drawing;
using System.Linq;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Droid;
using Zenmerio.Droid;

namespace Zenmerio.Tests.Droid {
	/// <summary>
	/// The way a screen fragment shows its element: a container layout on the activity builds the
	/// element's native views (AndroidLayout) at its own size, the window lays them out and draws them;
	/// then the fragment itself, with its screen context's window element.
	/// </summary>
	[Collection("Android")]
	public class ElementLayoutTests {
		/// <summary>The free calculator's platform, as its start sets it, on a launched activity.</summary>
		static T Launch<T>(DroidHost host, T activity) where T : Android.App.Activity {
			host.Instrumentation.Launch(activity);
			var os = new AndroidOperatingSystem();
			AppEnvironment.PreStartup(os, CalculatorFamilyAppTypes.FreeCalculator, AndroidCalculatorFamilyApps.Calculator, activity);
			os.MainThreadStartup(null, activity);
			return activity;
		}

		static Android.App.Activity Launch(DroidHost host) => Launch(host, host.Instrumentation.NewActivity(() => new Android.App.Activity()));

		static View Show(Android.App.Activity activity, IElement element) {
			var container = new AndroidElementContainerLayout(activity);
			activity.SetContentView(container);
			Android.OS.Looper.MainLooper.RunUntilIdle();
			var view = container.CreateContentView(element, new SizeF(container.Width, container.Height), true);
			Android.OS.Looper.MainLooper.RunUntilIdle();
			return view;
		}

		[Fact]
		public void TextElementIsLaidOutAndDrawnThroughItsAndroidLayout() {
			using (var host = new DroidHost()) {
				var activity = Launch(host);
				var view = Show(activity, new TextElement(null, "Sin 30"));

				Assert.IsAssignableFrom<AndroidLayout>(view);
				var text = activity.WindowRoot.LastFrame.Texts.Single(t => t.Text == "Sin 30");
				Assert.True(text.Bounds.Right <= view.Width && text.Bounds.Bottom <= view.Height, text.ToString());
			}
		}

		[Fact]
		public void InvalidatedElementIsDrawnAgainWithItsNewText() {
			using (var host = new DroidHost()) {
				var activity = Launch(host);
				var element = new TextElement(null, "Sin 30");
				Show(activity, element);

				element.Text = "Cos 60";
				element.Invalidate();
				Android.OS.Looper.MainLooper.RunUntilIdle();

				var texts = activity.WindowRoot.LastFrame.Texts.Select(t => t.Text).ToList();
				Assert.Equal(new[] { "Cos 60" }, texts);
			}
		}

		[Fact]
		public void TappingADrawnButtonRunsItsPressAction() {
			using (var host = new DroidHost()) {
				var activity = Launch(host);
				int presses = 0;
				var button = ButtonElements.Measuring(null, new AttributedString("Go", CommonFonts.UnknownFont(), Color.Black), null, () => presses++);
				Show(activity, button);

				var text = activity.WindowRoot.LastFrame.Texts.Single(t => t.Text == "Go");
				activity.WindowRoot.Tap(text.Bounds.CenterX(), text.Bounds.CenterY());

				Assert.Equal(1, presses);
			}
		}

		[Fact]
		public void ScreenFragmentDrawsItsContextsElement() {
			using (var host = new DroidHost()) {
				var activity = Launch(host, host.Instrumentation.NewActivity(() => new FragmentActivity()));
				var frame = new FrameLayout(activity) { Id = 1 };
				activity.SetContentView(frame);
				var fragment = AndroidFragmentFactory.FromScreenContext(new TextBaselineScreenContext());
				activity.SupportFragmentManager.BeginTransaction().Add(1, fragment).Commit();
				Android.OS.Looper.MainLooper.RunUntilIdle();

				Assert.IsAssignableFrom<AndroidLayout>(fragment.ElementLayout);
				var texts = activity.WindowRoot.LastFrame.Texts.ToList();
				var title = texts.Single(t => t.Text == "Text baseline");
				var samples = texts.Where(t => t.Text == "AqxjM").ToList();
				Assert.Equal(2, samples.Count);
				// Both sizes stand on one baseline, below the title bar.
				Assert.Equal(samples[0].Y, samples[1].Y);
				Assert.True(samples[0].Bounds.Top > title.Bounds.Bottom);
			}
		}
	}
}
