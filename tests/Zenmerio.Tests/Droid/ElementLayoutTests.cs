using System.Drawing;
using System.Linq;
using Android.Widget;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Calculator.Droid;
using Zenmerio.Droid;

namespace Zenmerio.Tests.Droid {
	/// <summary>
	/// The way a screen fragment shows its element: a container layout on the activity builds the
	/// element's native views (AndroidLayout) at its own size, the window lays them out and draws them.
	/// </summary>
	[Collection("Android")]
	public class ElementLayoutTests {
		[Fact]
		public void TextElementIsLaidOutAndDrawnThroughItsAndroidLayout() {
			using (var host = new DroidHost()) {
				var activity = host.LaunchActivity();
				var os = new AndroidOperatingSystem();
				AppEnvironment.PreStartup(os, CalculatorFamilyAppTypes.FreeCalculator, AndroidCalculatorFamilyApps.Calculator, activity);
				os.MainThreadStartup(null, activity);
				var container = new AndroidElementContainerLayout(activity);
				activity.SetContentView(container);
				Android.OS.Looper.MainLooper.RunUntilIdle();

				var element = new TextElement(null, "Sin 30");
				var view = container.CreateContentView(element, new SizeF(container.Width, container.Height), true);
				Android.OS.Looper.MainLooper.RunUntilIdle();

				Assert.IsAssignableFrom<AndroidLayout>(view);
				var text = activity.WindowRoot.LastFrame.Texts.Single(t => t.Text == "Sin 30");
				Assert.True(text.Bounds.Right <= view.Width && text.Bounds.Bottom <= view.Height, text.ToString());
			}
		}
	}
}
