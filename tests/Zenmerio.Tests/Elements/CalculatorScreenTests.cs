using System.Drawing;
using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Droid;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Droid;
using Zenmerio.Tests.Droid;

namespace Zenmerio.Tests.Elements
{
	/// <summary>
	/// The calculator tab's screen as the free calculator builds it on the Android stand-in: the
	/// platform (its screen and text sizing), the window context and the tab's root context.
	/// </summary>
	[Collection("Android")]
	public class CalculatorScreenTests
	{
		static ExpressionWithKeyboardElement CalculatorScreen(Android.App.Activity activity)
		{
			var os = new AndroidOperatingSystem();
			var app = AndroidCalculatorFamilyApps.Calculator;
			AppEnvironment.PreStartup(os, CalculatorFamilyAppTypes.FreeCalculator, app, activity);
			CalculatorSQLiteHelper.ConnectionGetter = os.GetSQLiteConnectionGetter(activity);
			os.MainThreadStartup(null, activity);
			var store = os.GetStore();
			var window = (CalculatorWindowContext)app.CreateMainContext(store, store, null, null);
			var root = window.TabContext.Tab(TabType.Calculator).GetRootContext(window);
			return (ExpressionWithKeyboardElement)root.GetContentElement();
		}

		[Fact]
		public void ScreenLaysOutInsideItsSizeWithTheKeypadInPlace()
		{
			using (var host = new DroidHost())
			{
				var screen = CalculatorScreen(host.LaunchActivity());
				var size = new SizeF(1080, 1700);
				screen.SetDisplayMode(size);
				screen.Layout(new RectangleF(PointF.Empty, size));

				// History on top, the current expression under it, the keypad at the bottom.
				var heights = screen.ComponentHeights;
				var display = ((IElement)screen.Display).Arranged;
				var keypad = screen.GetKeyboardElement();
				var keypadFrame = ((IElement)screen.Keyboard).Arranged;
				var history = ((IElement)screen).GetChildren(ElementChildTypes.All).Single(c => c != screen.Keyboard && c != screen.Display);
				Assert.Equal(heights.OtherFrame(size.Width), history.Arranged);
				Assert.True(display.Height > 0);
				Assert.Equal(heights.DisplayFrame(size.Width), display);
				Assert.Equal(display.Bottom, keypadFrame.Top);
				Assert.True(keypadFrame.Bottom <= size.Height);

				var keys = keypad.Buttons;
				foreach (var key in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "+", "=" })
					Assert.Contains(keys, b => b.Text == key);
				var inside = new RectangleF(PointF.Empty, keypadFrame.Size);
				Assert.All(keys, b => Assert.True(inside.Contains(b.Arranged), b.Text + " " + b.Arranged));
				Assert.All(keys, b => Assert.DoesNotContain(keys, o => o != b && o.Arranged.IntersectsWith(b.Arranged)));
			}
		}
	}
}
