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

		/// <summary>The centre of an element in the window: its frame moved by each ancestor's.</summary>
		static PointF CentreInWindow(IElement element)
		{
			var frame = element.Arranged;
			var centre = new PointF(frame.X + frame.Width / 2, frame.Y + frame.Height / 2);
			for (var parent = element.GetParent(); parent != null; parent = parent.GetParent())
				centre = new PointF(centre.X + parent.Arranged.X, centre.Y + parent.Arranged.Y);
			return centre;
		}

		[Fact]
		public void TapAtAKeysCentreRunsItsCommand()
		{
			using (var host = new DroidHost())
			{
				// Shown in its native views, as a screen's fragment shows it.
				var activity = host.LaunchActivity();
				var screen = CalculatorScreen(activity);
				var container = new AndroidElementContainerLayout(activity);
				activity.SetContentView(container);
				Android.OS.Looper.MainLooper.RunUntilIdle();
				container.CreateContentView(screen, new SizeF(container.Width, container.Height), true);
				Android.OS.Looper.MainLooper.RunUntilIdle();

				var seven = screen.GetKeyboardElement().Buttons.Single(b => b.Text == "7");
				var centre = CentreInWindow(seven);
				activity.WindowRoot.Tap(centre.X, centre.Y);

				var expression = ((IExpressionElement)screen.Display).GetExpressionUIState();
				Assert.Equal("7", expression.CopyText());
				// The new expression is drawn above the keypad, beside the key's own label.
				var sevens = activity.WindowRoot.LastFrame.Texts.Where(t => t.Text == "7").ToList();
				Assert.Equal(2, sevens.Count);
				var keypadTop = ((IElement)screen.Keyboard).Arranged.Top;
				Assert.Contains(sevens, t => t.Bounds.Bottom <= keypadTop);
			}
		}
	}
}
