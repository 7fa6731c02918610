using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Tabs;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// The app's one activity: it shows the app type's tabs in the action bar, keeps a stack of
	/// screen fragments per tab, and answers the navigation, title, purchase and crash requests
	/// that the screens post.
	/// </summary>
	[Activity (MainLauncher = true)]
	public class MainTabActivity : FragmentActivity, ActionBar.ITabListener
	{
		#region Statics

		/// <summary>
		/// The load started in OnCreate; the first fragment to resume waits for it and clears it.
		/// It is the calculator family's task, which the screen fragments (008) wait on.
		/// </summary>
		public static Task InitialLoadTask {
			get { return CalculatorFamilyAppType.InitialLoadTask; }
			set { CalculatorFamilyAppType.InitialLoadTask = value; }
		}

		public const string SelectedTabKey = "SelectedTab";

		/// <summary>
		/// The view id of the frame the screen fragments are put in.
		/// </summary>
		public const int FragmentContainerId = 0x7f0a0001;

		#endregion

		#region Properties

		List<AndroidTabContextStack> _Stacks { get; set; } = new List<AndroidTabContextStack> ();

		AndroidTabContextStack _CurrentStack { get; set; }

		ITabbedWindowContext _Window { get; set; }

		#endregion

		#region Lifecycle

		/// <summary>
		/// Startup is guarded in AppSetup, so this only repeats it when the Application did not run
		/// it. The tabs are restored to the one selected before, else the first is selected.
		/// </summary>
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			AndroidStartupTasks.AppSetup (this);

			_Window = AppEnvironment.MainContext as ITabbedWindowContext;
			var window = _Window;
			InitialLoadTask = Task.Factory.StartNew (() => AppEnvironment.PlatformApp.LaunchPostStartupTasks (window));

			var frame = new FrameLayout (this) { Id = FragmentContainerId };
			SetContentView (frame);

			BecomeNotificationObserver ();
			AddTabs ();

			var selected = savedInstanceState?.GetString (SelectedTabKey);
			if (selected == null || ActionBar.SelectTabWithTag (selected) == null) {
				ActionBar.SetSelectedNavigationItem (0);
			}
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			var tag = ActionBar.SelectedTab?.Tag?.ToString ();
			if (tag != null) {
				outState.PutString (SelectedTabKey, tag);
			}
		}

		protected override void OnDestroy ()
		{
			NotificationCenter.DefaultCenter.RemoveObserver (this);
			base.OnDestroy ();
		}

		/// <summary>
		/// Back pops the current tab's stack; on a tab's root screen it leaves the app.
		/// </summary>
		public override void OnBackPressed ()
		{
			if (!PopScreen (false)) {
				base.OnBackPressed ();
			}
		}

		#endregion

		#region Tabs

		/// <summary>
		/// Each tab's header shows its icon and name (TabTitleLayout), at least a fraction of the
		/// screen wide, and is tagged with its name.
		/// </summary>
		void AddTabs ()
		{
			var bar = ActionBar;
			bar.NavigationMode = ActionBarNavigationMode.Tabs;
			var tabs = _Window.GetTabContext ().Tabs;
			var minWidth = Resources.DisplayMetrics.WidthPixels / Math.Max (1, Math.Min (tabs.Count, 5));
			foreach (var tab in tabs) {
				_Stacks.Add (new AndroidTabContextStack (tab));
				var barTab = bar.NewTab ();
				barTab.SetCustomView (new TabTitleLayout (this, tab, minWidth));
				barTab.SetTag (tab.DisplayString);
				barTab.SetTabListener (this);
				bar.AddTab (barTab, false);
			}
		}

		public void OnTabSelected (ActionBar.Tab tab, Android.App.FragmentTransaction ft)
		{
			var stack = _Stacks [tab.Position];
			var transaction = SupportFragmentManager.BeginTransaction ();
			var previous = _CurrentStack?.Fragments.LastOrDefault ();
			if (previous != null) {
				transaction.Detach (previous);
			}
			_CurrentStack = stack;
			var fragment = stack.GetContextOwner (_Window);
			if (fragment.IsDetached) {
				transaction.Attach (fragment);
			} else if (!fragment.IsAdded) {
				transaction.Add (FragmentContainerId, fragment);
			}
			transaction.Commit ();
			HideKeyboard ();
		}

		public void OnTabUnselected (ActionBar.Tab tab, Android.App.FragmentTransaction ft)
		{
		}

		/// <summary>
		/// Tapping the shown tab again goes back to its root screen.
		/// </summary>
		public void OnTabReselected (ActionBar.Tab tab, Android.App.FragmentTransaction ft)
		{
			while (PopScreen (false)) {
			}
		}

		#endregion

		#region Screen stack

		/// <summary>
		/// The new screen's fragment goes on top of the current tab's stack; the one below is
		/// detached and keeps its state.
		/// </summary>
		public void PushScreen (IScreenContext context)
		{
			var stack = _CurrentStack;
			var fragment = AndroidFragmentFactory.FromScreenContext (context);
			var transaction = SupportFragmentManager.BeginTransaction ();
			var top = stack.Fragments.LastOrDefault ();
			if (top != null) {
				transaction.Detach (top);
			}
			transaction.Add (FragmentContainerId, fragment);
			transaction.Commit ();
			stack.Fragments.Add (fragment);
			HideKeyboard ();
		}

		/// <summary>
		/// Removes the top screen (to a bookmark: every screen above the nearest bookmark) and
		/// shows the one below. The root screen stays; answers whether anything was popped.
		/// </summary>
		public bool PopScreen (bool toBookmark)
		{
			var fragments = _CurrentStack?.Fragments;
			if (fragments == null || fragments.Count <= 1) {
				return false;
			}
			var transaction = SupportFragmentManager.BeginTransaction ();
			do {
				var top = fragments [fragments.Count - 1];
				top.PrepareForRemoval ();
				transaction.Remove (top);
				fragments.RemoveAt (fragments.Count - 1);
			} while (toBookmark && fragments.Count > 1 && !fragments [fragments.Count - 1].IsBookmark ());
			transaction.Attach (fragments [fragments.Count - 1]);
			transaction.Commit ();
			HideKeyboard ();
			return true;
		}

		#endregion

		#region Notifications

		public void BecomeNotificationObserver ()
		{
			var nc = NotificationCenter.DefaultCenter;
			nc.AddObserver (this, NotificationKey.PushScreenRequest, n => RunOnUiThread (() => PushScreen (n.Info as IScreenContext)));
			nc.AddObserver (this, NotificationKey.PopScreenRequest, n => RunOnUiThread (() => PopScreen (false)));
			nc.AddObserver (this, NotificationKey.PopToBookmarkRequest, n => RunOnUiThread (() => PopScreen (true)));
			nc.AddObserver (this, NotificationKey.UpdateTitleBarRequest, n => RunOnUiThread (() => UpdateTitle (n.Info as TitleBarInfo)));
			nc.AddObserver (this, NotificationKey.PurchaseRequest, n => AppEnvironment.PlatformApp.AttemptToContactAppStore ());
			nc.AddObserver (this, NotificationKey.PurchaseProRequest, n => AppEnvironment.PlatformApp.AttemptToContactAppStore ());
			nc.AddObserver (this, NotificationKey.AppCrashed, n => ReportCrash (n.Info as RaiseThrowableEventArgs));
		}

		/// <summary>
		/// Bars other than title bars carry no title and leave the action bar's as it is.
		/// </summary>
		void UpdateTitle (TitleBarInfo info)
		{
			var title = info?.PossibleTitles?.FirstOrDefault ();
			if (title != null) {
				ActionBar.Title = title;
			}
		}

		/// <summary>
		/// In-app reporting shows the crash report with a button to mail it, and the crash counts
		/// as handled; the other styles leave the crash to the system.
		/// </summary>
		void ReportCrash (RaiseThrowableEventArgs args)
		{
			var settings = new AndroidCrashReportSettings (this);
			if (args == null || settings.CrashReportStyle != AndroidCrashReportStyle.In_App) {
				return;
			}
			args.Handled = true;
			var report = args.EverythingDebugString (this);
			RunOnUiThread (() => {
				new AlertDialog.Builder (this)
					.SetTitle ("Crash Report")
					.SetMessage (report)
					.SetPositiveButton ("Send", new AlertListener ((d, w) => WJOperatingSystem.Current.ComposeEmail (this, "Crash Report", report, null)))
					.SetNegativeButton ("Cancel", new AlertListener ((d, w) => d.Dismiss ()))
					.Show ();
			});
		}

		#endregion

		public void HideKeyboard ()
		{
			ActivityExtensions.HideKeyboard (this);
		}
	}
}
