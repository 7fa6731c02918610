/*
 * Builds the free calculator's main window as the Android app starts it, then checks its
 * calculator and graph tabs for layout, taps, curve drawing, rotation and a touch that strays.
 * FreeCalculator runs the startup steps in order and returns the window. CalculatorScreen takes
 * the calculator tab's content element from that window. Show puts an element into native views so
 * a tap on the window root and the last drawn frame can be examined. Each test uses its own host
 * and therefore its own fresh data folder.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Droid;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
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
		static CalculatorWindowContext FreeCalculator(Android.App.Activity activity)
		{
			// The app's personal folder, where its stores live, is its files folder.
			System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", activity.FilesDir.AbsolutePath);
			// Pre-startup, the SQLite connection getter and main-thread startup all run before the
			// store is read from the platform.
			var os = new AndroidOperatingSystem();
			var app = AndroidCalculatorFamilyApps.Calculator;
			CoreStartupTasks.PreStartup(os, CalculatorFamilyAppTypes.FreeCalculator, app, activity);
			CalculatorSQLiteHelper.ConnectionGetter = os.GetSQLiteConnectionGetter(activity);
			os.MainThreadStartup(null, activity);
			var store = os.GetStore();
			// The same store is passed as both of the first two arguments, and the result is cast
			// to the calculator's window context.
			return (CalculatorWindowContext)app.CreateMainContext(store, store, null, null);
		}

		static ExpressionWithKeyboardElement CalculatorScreen(Android.App.Activity activity)
		{
			var window = FreeCalculator(activity);
			// The calculator tab's root context is built against this window, and its content
			// element is the screen of expression and keypad.
			var root = window.TabContext.Tab(TabType.Calculator).GetRootContext(window);
			return (ExpressionWithKeyboardElement)root.GetContentElement();
		}

		/// <summary>Shows an element in its native views, as a screen's fragment shows it.</summary>
		static void Show(Android.App.Activity activity, IElement element)
		{
			var container = new AndroidElementContainerLayout(activity);
			activity.SetContentView(container);
			// Running the looper until it is idle lets the container be laid out before its Width
			// and Height are read as the content size; the second run handles the work the new
			// content view posted.
			Android.OS.Looper.MainLooper.RunUntilIdle();
			container.CreateContentView(element, new SizeF(container.Width, container.Height), true);
			Android.OS.Looper.MainLooper.RunUntilIdle();
		}

		[Fact]
		public void ScreenLaysOutInsideItsSizeWithTheKeypadInPlace()
		{
			using (var host = new DroidHost())
			{
				var screen = CalculatorScreen(host.LaunchActivity());
				var size = new SizeF(1080, 1700);
				// The display mode is chosen for the size before the layout at that same size.
				screen.SetDisplayMode(size);
				screen.Layout(new RectangleF(PointF.Empty, size));

				// History on top, the current expression under it, the keypad at the bottom.
				var heights = screen.ComponentHeights;
				var display = ((IElement)screen.Display).Arranged;
				var keypad = screen.GetKeyboardElement();
				var keypadFrame = ((IElement)screen.Keyboard).Arranged;
				// The history is the one child that is neither the keypad nor the display.
				var history = ((IElement)screen).GetChildren(ElementChildTypes.All).Single(c => c != screen.Keyboard && c != screen.Display);
				Assert.Equal(heights.OtherFrame(size.Width), history.Arranged);
				Assert.True(display.Height > 0);
				Assert.Equal(heights.DisplayFrame(size.Width), display);
				// The display ends exactly where the keypad begins, so there is neither a gap nor
				// an overlap.
				Assert.Equal(display.Bottom, keypadFrame.Top);
				Assert.True(keypadFrame.Bottom <= size.Height);

				var keys = keypad.Buttons;
				foreach (var key in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "+", "=" })
					Assert.Contains(keys, b => b.Text == key);
				// Key frames are relative to the keypad, so they are checked against a rectangle
				// of the keypad's size placed at the origin.
				var inside = new RectangleF(PointF.Empty, keypadFrame.Size);
				Assert.All(keys, b => Assert.True(inside.Contains(b.Arranged), b.Text + " " + b.Arranged));
				// No two keys may overlap.
				Assert.All(keys, b => Assert.DoesNotContain(keys, o => o != b && o.Arranged.IntersectsWith(b.Arranged)));
			}
		}

		/// <summary>The centre of an element in the window: its frame moved by each ancestor's.</summary>
		static PointF CentreInWindow(IElement element)
		{
			var frame = element.Arranged;
			var centre = new PointF(frame.X + frame.Width / 2, frame.Y + frame.Height / 2);
			// Adds each ancestor's offset on the way up; for example, a key whose frame is (10,
			// 20, 100, 50) has its centre at (60, 45), and inside a keypad at (0, 800) that
			// becomes (60, 845) in the window.
			for (var parent = element.GetParent(); parent != null; parent = parent.GetParent())
				centre = new PointF(centre.X + parent.Arranged.X, centre.Y + parent.Arranged.Y);
			return centre;
		}

		[Fact]
		public void TapAtAKeysCentreRunsItsCommand()
		{
			using (var host = new DroidHost())
			{
				var activity = host.LaunchActivity();
				var screen = CalculatorScreen(activity);
				Show(activity, screen);

				var seven = screen.GetKeyboardElement().Buttons.Single(b => b.Text == "7");
				var centre = CentreInWindow(seven);
				// The tap goes through the window root in window coordinates, as a finger's would.
				activity.WindowRoot.Tap(centre.X, centre.Y);

				var expression = ((IExpressionElement)screen.Display).GetExpressionUIState();
				Assert.Equal("7", expression.CopyText());
				// The new expression is drawn above the keypad, beside the key's own label.
				var sevens = activity.WindowRoot.LastFrame.Texts.Where(t => t.Text == "7").ToList();
				// One 7 is the key's label and the other is the new expression.
				Assert.Equal(2, sevens.Count);
				var keypadTop = ((IElement)screen.Keyboard).Arranged.Top;
				Assert.Contains(sevens, t => t.Bounds.Bottom <= keypadTop);
			}
		}
	
		[Fact]
		public void GraphOfXSquaredOverTheDefaultWindowDrawsPointsOfTheCurve()
		{
			using (var host = new DroidHost())
			{
				var activity = host.LaunchActivity();
				var window = FreeCalculator(activity);
				var y1 = ((IGetExpressionStore)window).GetExpressionStore().YEquations[0];
				// The first equation is set to x^2 before the graph tab is built, so the graph
				// draws it.
				y1.SetupExpression(y1.DefaultDisplayName, TokenExpression.Decode("x^2"));
				var graphTab = window.TabContext.Tab(TabType.Graph).GetRootContext(window);
				// The graph tab's root loads asynchronously, and calling its ContentFactory builds
				// the graph screen at once.
				var graphScreen = (GraphOrPlotScreenContext)((AsyncLoadingScreenContext)graphTab).ContentFactory();
				Show(activity, graphScreen.GetContentElement());

				var info = graphScreen.GraphContext.GetGraphElement().GraphInfo;
				// The expected default window is -10 to 10 on both axes.
				Assert.Equal((-10.0, 10.0, -10.0, 10.0), (info.XMin, info.XMax, info.YMin, info.YMax));
				var colour = UserExpressionStore.UserEquationColor(window, 0).ToArgb();
				var pieces = activity.WindowRoot.LastFrame.Ops.Where(o => o.Kind == Android.Graphics.DrawKind.Line && o.Color.ToArgb() == colour)
					.Select(o => o.Bounds).OrderBy(b => b.Left).ToList();

				// Each piece joins the curve's points at two pixel columns side by side.
				float CurveY(float screenX)
				{
					// Maps a pixel column linearly onto x; for example, with a width of 1080,
					// column 540 gives x = -10 + 0.5 × 20 = 0.
					var x = info.XMin + screenX / info.WidthOnScreen * (info.XMax - info.XMin);
					// Pixel y is measured down from the top: at x = 0 it is 10 × HeightOnScreen /
					// 20, the vertical middle.
					return (float)((info.YMax - x * x) * info.HeightOnScreen / (info.YMax - info.YMin));
				}
				bool Near(float a, float b) => System.Math.Abs(a - b) < 0.5f;
				// Each piece is one pixel wide, and its ends lie within half a pixel of the curve
				// at those two columns, in either order, because the curve falls and then rises.
				Assert.All(pieces, b => Assert.True(b.Right - b.Left == 1 &&
					(Near(CurveY(b.Left), b.Top) && Near(CurveY(b.Right), b.Bottom) || Near(CurveY(b.Left), b.Bottom) && Near(CurveY(b.Right), b.Top)), b.ToString()));
				// Together they run without a gap across the columns where the curve is in the
				// window, |x| <= sqrt(10).
				var columnWidth = (float)(info.WidthOnScreen / (info.XMax - info.XMin));
				var originX = (float)-info.XMin * columnWidth;
				// sqrt(10) is about 3.162, so the first piece must start between 3.16 and 3.17
				// units left of the origin, with one pixel of slack.
				Assert.InRange(pieces.First().Left, originX - 3.17f * columnWidth - 1, originX - 3.16f * columnWidth);
				Assert.InRange(pieces.Last().Right, originX + 3.16f * columnWidth, originX + 3.17f * columnWidth + 1);
				// With one-pixel pieces, a span equal to the piece count means no column was
				// skipped.
				Assert.Equal(pieces.Last().Right - pieces.First().Left, pieces.Count);
			}
		}
	
		[Fact]
		public void TurnedSidewaysTheScreenTakesTheWideKeypadInsideTheNewSize()
		{
			using (var host = new DroidHost())
			{
				var activity = host.LaunchActivity();
				var screen = CalculatorScreen(activity);
				Show(activity, screen);
				var portrait = screen.GetKeyboardElement();

				var sideways = new RectangleF(0, 0, 1920, 1000);
				// The screen is laid out again at a wide landscape size.
				screen.ReLayout(sideways, true, Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDraw, PointF.Empty);

				var keypad = screen.GetKeyboardElement();
				// The expected result is a new keypad object with more columns than the portrait
				// one.
				Assert.NotSame(portrait, keypad);
				Assert.True(keypad.NColumns > portrait.NColumns);
				var keypadFrame = ((IElement)screen.Keyboard).Arranged;
				Assert.Equal(((IElement)screen.Display).Arranged.Bottom, keypadFrame.Top);
				Assert.True(keypadFrame.Bottom <= sideways.Height && keypadFrame.Width == sideways.Width);
				var inside = new RectangleF(PointF.Empty, keypadFrame.Size);
				Assert.All(keypad.Buttons, b => Assert.True(inside.Contains(b.Arranged), b.Text + " " + b.Arranged));
			}
		}

		[Fact]
		public void AFingerThatStraysFromAKeyBeforeLiftingRunsNoCommand()
		{
			using (var host = new DroidHost())
			{
				var activity = host.LaunchActivity();
				var screen = CalculatorScreen(activity);
				Show(activity, screen);
				var seven = screen.GetKeyboardElement().Buttons.Single(b => b.Text == "7");
				// The centre is in the key's own coordinates, because the touches below go
				// straight to the key.
				var centre = new PointF(seven.Arranged.Width / 2, seven.Arranged.Height / 2);

				// As the key's native view passes them on: down, a move 2 cm away, then up.
				seven.TouchesBegan(new List<PointF> { centre });
				// ScreenCM converts 2 cm into pixels for this screen.
				seven.TouchesMoved(new List<PointF> { new PointF(centre.X, centre.Y + Screen.MainScreen.ScreenCM(2)) });
				seven.TouchesEnded(new List<PointF>());

				// An empty expression shows that releasing the finger away from the key ran no
				// command.
				Assert.Equal("", ((IExpressionElement)screen.Display).GetExpressionUIState().CopyText());
			}
		}
	
		[Fact]
		public void AfterTwoPlusThreeEqualsTheHistoryShowsTheSumUnderItsInput()
		{
			using (var host = new DroidHost())
			{
				var activity = host.LaunchActivity();
				var screen = CalculatorScreen(activity);
				Show(activity, screen);
				// Keys are found by button name rather than by label.
				foreach (var name in new[] { "key_2", "key_add", "key_3", "key_equal" })
				{
					var centre = CentreInWindow(screen.GetKeyboardElement().Buttons.Single(b => b.ButtonName == name));
					activity.WindowRoot.Tap(centre.X, centre.Y);
				}

				var history = ((IElement)screen).GetChildren(ElementChildTypes.All).Single(c => c != screen.Keyboard && c != screen.Display).Arranged;
				// Only texts drawn within the history's frame are kept.
				var drawn = activity.WindowRoot.LastFrame.Texts.Where(t => t.Bounds.Bottom <= history.Bottom).ToList();
				// The input's tokens come first, then the sum.
				Assert.Equal(new[] { "2", "+", "3", "5" }, drawn.Select(t => t.Text));
				// The answer is drawn below its input row.
				Assert.True(drawn[3].Bounds.Top >= drawn[0].Bounds.Bottom);
				// After equals, the expression being edited is left empty.
				Assert.Equal("", ((IExpressionElement)screen.Display).GetExpressionUIState().CopyText());
			}
		}
	}
}
