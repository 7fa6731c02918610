/*
 * Runs the element layer on the Android platform: each test launches an activity through
 * DroidHost's instrumentation, starts the free calculator's platform on it, and then shows an
 * element in one of two ways. One way builds the element's views in a container layout set as the
 * activity's content. The other adds a screen context's fragment to a fragment activity. After
 * each change the main looper is pumped until idle, and the test reads the window root's last
 * drawn frame (its texts and draw ops) or taps and drags on it. Launch sets AppEnvironment
 * statics, so it runs before any element is built, even in tests that show nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Views;
using Android.Support.V4.App;
using Android.Views.InputMethods;
using Android.Widget;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.Test;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Resources;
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
			// The activity is launched before the platform startup is handed it, so PreStartup and
			// MainThreadStartup both receive an already launched activity.
			host.Instrumentation.Launch(activity);
			var os = new AndroidOperatingSystem();
			AppEnvironment.PreStartup(os, CalculatorFamilyAppTypes.FreeCalculator, AndroidCalculatorFamilyApps.Calculator, activity);
			os.MainThreadStartup(null, activity);
			// The HTML functions are set last, after both startup calls.
			AppEnvironment.Html = new AndroidCalculatorHTMLFunctions();
			return activity;
		}

		static Android.App.Activity Launch(DroidHost host) => Launch(host, host.Instrumentation.NewActivity(() => new Android.App.Activity()));

		/// <summary>
		/// Returns the native view the container built for the element; the window's frame then
		/// holds what that view drew.
		/// </summary>
		static View Show(Android.App.Activity activity, IElement element) {
			var container = new AndroidElementContainerLayout(activity);
			activity.SetContentView(container);
			// Pumped first so the container has been laid out, and its Width and Height, passed as
			// the element's available size, are its real size.
			Android.OS.Looper.MainLooper.RunUntilIdle();
			var view = container.CreateContentView(element, new SizeF(container.Width, container.Height), true);
			// Pumped again so the new views are measured, laid out and drawn before the caller
			// reads LastFrame.
			Android.OS.Looper.MainLooper.RunUntilIdle();
			return view;
		}

		/// <summary>As the tab activity shows a screen: its fragment added to a frame of a fragment activity.</summary>
		static AndroidScreenContextFragment ShowInFragment(DroidHost host, System.Func<IScreenContext> create, out FragmentActivity activity) {
			activity = Launch(host, host.Instrumentation.NewActivity(() => new FragmentActivity()));
			// The frame's id 1 is the container id the fragment transaction adds into; the two
			// must match.
			activity.SetContentView(new FrameLayout(activity) { Id = 1 });
			var fragment = AndroidFragmentFactory.FromScreenContext(create());
			// A fragment transaction's Commit is asynchronous, so the fragment only attaches and
			// draws during the looper run that follows.
			activity.SupportFragmentManager.BeginTransaction().Add(1, fragment).Commit();
			Android.OS.Looper.MainLooper.RunUntilIdle();
			return fragment;
		}

		[Fact]
		public void TextElementIsLaidOutAndDrawnThroughItsAndroidLayout() {
			using (var host = new DroidHost()) {
				var activity = Launch(host);
				var view = Show(activity, new TextElement(null, "Sin 30"));

				Assert.IsAssignableFrom<AndroidLayout>(view);
				var text = activity.WindowRoot.LastFrame.Texts.Single(t => t.Text == "Sin 30");
				// The drawn text must fit inside the view the container built, in both width and
				// height.
				Assert.True(text.Bounds.Right <= view.Width && text.Bounds.Bottom <= view.Height, text.ToString());
			}
		}

		[Fact]
		public void InvalidatedElementIsDrawnAgainWithItsNewText() {
			using (var host = new DroidHost()) {
				var activity = Launch(host);
				var element = new TextElement(null, "Sin 30");
				Show(activity, element);

				// Changing the text alone draws nothing; only the Invalidate and the pump that
				// follow bring a new frame.
				element.Text = "Cos 60";
				element.Invalidate();
				Android.OS.Looper.MainLooper.RunUntilIdle();

				var texts = activity.WindowRoot.LastFrame.Texts.Select(t => t.Text).ToList();
				// An exact list, so the old text must be gone from the frame, not just joined by
				// the new one.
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
				// The tap lands at the centre of the button's drawn label; the press action counts
				// it once.
				activity.WindowRoot.Tap(text.Bounds.CenterX(), text.Bounds.CenterY());

				Assert.Equal(1, presses);
			}
		}

		[Fact]
		public void ScreenFragmentDrawsItsContextsElement() {
			using (var host = new DroidHost()) {
				var fragment = ShowInFragment(host, () => new TextBaselineScreenContext(), out var activity);

				Assert.IsAssignableFrom<AndroidLayout>(fragment.ElementLayout);
				var texts = activity.WindowRoot.LastFrame.Texts.ToList();
				var title = texts.Single(t => t.Text == "Text baseline");
				var samples = texts.Where(t => t.Text == "AqxjM").ToList();
				// The context draws its sample at two sizes; their equal Y is the shared baseline.
				Assert.Equal(2, samples.Count);
				// Both sizes stand on one baseline, below the title bar.
				Assert.Equal(samples[0].Y, samples[1].Y);
				Assert.True(samples[0].Bounds.Top > title.Bounds.Bottom);
			}
		}

		[Fact]
		public void WebScreenFragmentDrawsItsPage() {
			using (var host = new DroidHost()) {
				var fragment = ShowInFragment(host, () => new TestWebScreenContext(WebScreenModels.FromStrings("<p>Sine &amp; cosine</p>", "about:blank", null)), out var activity);

				// IsType checks the exact type: a web context must get the web fragment, not the
				// plain screen fragment.
				Assert.IsType<AndroidWebScreenContextFragment>(fragment);
				var texts = activity.WindowRoot.LastFrame.Texts.Select(t => t.Text).ToList();
				Assert.Contains("Web Test", texts);
				Assert.Contains("Sine & cosine", texts);
			}
		}

		[Fact]
		public void WebScreenFragmentKeepsItsPageAcrossATabSwitch() {
			using (var host = new DroidHost()) {
				var fragment = ShowInFragment(host, () => new TestWebScreenContext(WebScreenModels.FromStrings("<p>Sine</p>", "about:blank", null)), out var activity);
				var fragments = activity.SupportFragmentManager;
				// The layout is kept so the reattached fragment can be checked to reuse it rather
				// than build a new page.
				var page = fragment.ElementLayout;

				// As the tab bar switches tabs: the fragment is detached, then attached again.
				fragments.BeginTransaction().Detach(fragment).Commit();
				Android.OS.Looper.MainLooper.RunUntilIdle();
				// While detached, the page's text is absent from the frame.
				Assert.DoesNotContain("Sine", activity.WindowRoot.LastFrame.Texts.Select(t => t.Text));
				fragments.BeginTransaction().Attach(fragment).Commit();
				Android.OS.Looper.MainLooper.RunUntilIdle();

				Assert.Same(page, fragment.ElementLayout);
				Assert.Contains("Sine", activity.WindowRoot.LastFrame.Texts.Select(t => t.Text));
			}
		}

		/// <summary>
		/// A list context whose fields record what its rows did: Degrees counts taps in Chosen, the
		/// Scale row edits Scale (starting at 1), and the Radians row toggles Radians. More adds
		/// that many plain rows, for scrolling.
		/// </summary>
		sealed class Choices : ListScreenContext {
			public int Chosen;
			public double Scale = 1;
			public bool Radians;
			public int More;
			public override TitleBarInfo GetTitleBarInfo(bool tryHard) => TitleBarInfos.FromTitles("Choices");
			public override IEnumerable<IListItem> GetRowsForModel() {
				yield return ListItems.Selectable("Degrees", () => Chosen++);
				yield return ListItems.Double(() => Scale, v => Scale = v, "Scale");
				yield return ListItems.Boolean(() => Radians, v => Radians = v, "Radians");
				for (int i = 0; i < More; i++)
					yield return ListItems.Selectable("Row " + i, () => { });
			}
		}

		[Fact]
		public void ListScreenFragmentDrawsItsRows() {
			using (var host = new DroidHost()) {
				ShowInFragment(host, () => new CalculatorHelpContext(), out var activity);

				var texts = activity.WindowRoot.LastFrame.Texts.Select(t => t.Text).ToList();
				Assert.Equal("Help", texts[0]);
				// The rows' labels start at the third text; only the title at index 0 and these
				// three are checked.
				Assert.Equal(new[] { "Calculator", "Graph", "Unit Converter" }, texts.Skip(2).Take(3));
			}
		}

		[Fact]
		public void TappingAListRowRunsItsSelection() {
			using (var host = new DroidHost()) {
				// GetScreenContext hands back the instance the factory made, so its fields show
				// what the taps did.
				var context = (Choices)ShowInFragment(host, () => new Choices(), out var activity).GetScreenContext();

				var row = activity.WindowRoot.LastFrame.Texts.Single(t => t.Text == "Degrees");
				activity.WindowRoot.Tap(row.Bounds.CenterX(), row.Bounds.CenterY());

				Assert.Equal(1, context.Chosen);
			}
		}

		[Fact]
		public void HelpScreenFragmentDrawsItsText() {
			using (var host = new DroidHost()) {
				ShowInFragment(host, () => SpecificTextScreenContexts.GraphHelp(), out var activity);

				var texts = activity.WindowRoot.LastFrame.Texts.ToList();
				// Skipping the title and empty texts leaves only the help text's lines.
				var lines = texts.Skip(1).Where(t => t.Text.Length > 0).ToList();
				// The help file's words, broken into lines that each fit the screen's width.
				var words = AppType.Current.GetCalculatorResourceProvider().StringFromFile("Help.Tabs.GraphHelp.txt").Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal("Graph tab", texts[0].Text);
				Assert.True(lines.Count > 2);
				// The lines' words, in order, must equal the file's words, so wrapping neither
				// lost nor split a word.
				Assert.Equal(words, lines.SelectMany(l => l.Text.Split(' ')));
				Assert.All(lines, l => Assert.True(l.Bounds.Right <= 1080, l.ToString()));
			}
		}

		[Fact]
		public void NumberTypedInARowFieldIsSetOnDone() {
			using (var host = new DroidHost()) {
				var context = (Choices)ShowInFragment(host, () => new Choices(), out var activity).GetScreenContext();

				// The field sits in its row beside the label, and shows the setting.
				var label = activity.WindowRoot.LastFrame.Texts.Single(t => t.Text == "Scale");
				// The field shows "1" because Scale starts at 1.
				var field = activity.WindowRoot.LastFrame.Texts.Single(t => t.Text == "1");
				Assert.True(field.Bounds.Left > label.Bounds.Right, field.ToString());
				Assert.InRange(field.Bounds.CenterY(), label.Bounds.Top, label.Bounds.Bottom);
				// Tapping the field focuses it, which makes it the view the input method manager
				// serves.
				activity.WindowRoot.Tap(field.Bounds.CenterX(), field.Bounds.CenterY());
				var ime = (InputMethodManager)activity.GetSystemService(Android.Content.Context.InputMethodService);
				var keys = ime.ServedView.OnCreateInputConnection(new EditorInfo());
				// Deleting one character before the cursor removes the "1"; the commit then leaves
				// "2.5" with the cursor after it.
				keys.DeleteSurroundingText(1, 0);
				keys.CommitText(new Java.Lang.String("2.5"), 1);
				// Scale only changes on the Done action; the text typed before it is not set by
				// itself.
				keys.PerformEditorAction(ImeAction.Done);
				Android.OS.Looper.MainLooper.RunUntilIdle();

				Assert.Equal(2.5, context.Scale);
			}
		}

		[Fact]
		public void TappingASwitchRowSetsItsSetting() {
			using (var host = new DroidHost()) {
				var context = (Choices)ShowInFragment(host, () => new Choices(), out var activity).GetScreenContext();
				// The last nine-patch draw in the frame is taken as the Radians row's switch.
				var box = activity.WindowRoot.LastFrame.Ops.Last(o => o.Kind == Android.Graphics.DrawKind.NinePatch);
				activity.WindowRoot.Tap(box.Bounds.CenterX(), box.Bounds.CenterY());

				Assert.True(context.Radians);
			}
		}

		[Fact]
		public void DraggingALongListBringsItsLastRowsIntoView() {
			using (var host = new DroidHost()) {
				// With More = 30 the list has 33 rows; "Row 29", the last, starts off screen.
				ShowInFragment(host, () => new Choices { More = 30 }, out var activity);
				Assert.DoesNotContain("Row 29", activity.WindowRoot.LastFrame.Texts.Select(t => t.Text));

				var root = activity.WindowRoot.View;
				// Each drag goes down at y 1800, moves up in 100 px steps to 200 and lifts there,
				// 1600 px in all. After three drags the list shows its end.
				for (int drag = 0; drag < 3; drag++) {
					long down = Android.OS.SystemClock.UptimeMillis();
					root.DispatchTouchEvent(MotionEvent.Obtain(down, down, MotionEventActions.Down, 540, 1800, 0));
					for (int y = 1700; y >= 200; y -= 100)
						root.DispatchTouchEvent(MotionEvent.Obtain(down, down + 10, MotionEventActions.Move, 540, y, 0));
					root.DispatchTouchEvent(MotionEvent.Obtain(down, down + 20, MotionEventActions.Up, 540, 200, 0));
					Android.OS.Looper.MainLooper.RunUntilIdle();
				}

				var texts = activity.WindowRoot.LastFrame.Texts.Select(t => t.Text).ToList();
				Assert.Contains("Row 29", texts);
				// The first row has scrolled off the top.
				Assert.DoesNotContain("Degrees", texts);
			}
		}

		/// <summary>A multiline button is its wrapped text with the text padding around it, once.</summary>
		[Fact]
		public void MultilineButtonAddsItsTextPaddingOnce() {
			using (var host = new DroidHost()) {
				Launch(host);
				var button = ButtonElements.Measuring(null, new AttributedString("Go", CommonFonts.UnknownFont(), Color.Black), null, strat: ButtonMeasureStrategies.MultilineText);
				// Measured first without padding, against a 1000 by 1000 limit that leaves "Go"
				// room.
				button.Measure(new SizeF(1000, 1000));
				var bare = button.Measured;
				button.SetTextPadding(new ThicknessF(10, 10, 10, 10));
				button.Measure(new SizeF(1000, 1000));

				// Padding of 10 on every side adds exactly 20 to each dimension; counting it twice
				// would add 40.
				Assert.Equal(new SizeF(bare.Width + 20, bare.Height + 20), button.Measured);
			}
		}

		/// <summary>A window's tree is its content row and the row's buttons.</summary>
		[Fact]
		public void ActOnTreeReachesGrandchildren() {
			using (var host = new DroidHost()) {
				Launch(host);
				var row = TwoButtonElements.OKCancel(null, CommonFonts.UnknownFont(), null, null);
				var window = new WindowElement { Content = row };
				var visited = new List<IElement>();
				// Every child type is visited, and the list shows the order: the window before its
				// content, the row before its two buttons.
				window.ActOnTree(visited.Add, ElementChildTypes.All, false);

				Assert.Equal(new IElement[] { window, row, row.Button1, row.Button2 }, visited);
			}
		}

		/// <summary>A row whose left factory yields no button still holds the right one.</summary>
		[Fact]
		public void TwoButtonRowWithOnlyARightButtonIsMade() {
			using (var host = new DroidHost()) {
				Launch(host);
				var cancel = ButtonElements.Measuring(null, new ButtonModel(new AttributedString("Cancel", CommonFonts.UnknownFont()), null, null));
				// The null-conditional makes a missing row fail the assertion rather than throw.
				var row = TwoButtonElements.CreateIfAnyNotNull(null, _ => null, _ => cancel);

				Assert.Same(cancel, row?.Button2);
			}
		}

		/// <summary>A row with only its right button lays out and draws that button.</summary>
		[Fact]
		public void TwoButtonRowWithOnlyARightButtonIsDrawn() {
			using (var host = new DroidHost()) {
				var activity = Launch(host);
				var cancel = ButtonElements.Measuring(null, new ButtonModel(new AttributedString("Cancel", CommonFonts.UnknownFont()), null, null));
				// The cast makes the null left button pick the constructor that takes a
				// ButtonElement.
				Show(activity, new TwoButtonElement(null, (ButtonElement)null, cancel));

				Assert.Contains("Cancel", activity.WindowRoot.LastFrame.Texts.Select(t => t.Text));
			}
		}

		[Fact]
		public void PaintReusedForAPlainFontAfterABoldOneIsNotBold() {
			// The paint tests need no host or activity; they only call the Paint extension
			// methods.
			using (var paint = new Android.Graphics.Paint()) {
				paint.SetFont(new CommonFont(12, true));
				paint.SetFont(new CommonFont(12, false));
				// Setting a plain font after a bold one must leave a typeface that is not bold.
				Assert.False(paint.Typeface.IsBold);
			}
		}

		[Fact]
		public void PaintReusedForNoBlendAfterScreenHasNoColourFilter() {
			using (var paint = new Android.Graphics.Paint()) {
				paint.SetCoreBlendMode(BlendMode.Screen, Android.Graphics.Color.Red);
				paint.SetCoreBlendMode(BlendMode.None, Android.Graphics.Color.Blue);
				// Switching from Screen to None must clear the colour filter the Screen mode set.
				Assert.Null(paint.ColorFilter);
			}
		}
	}
}
