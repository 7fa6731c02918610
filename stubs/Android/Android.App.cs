// Stand-in for Android.App: Application, Activity (its window: a decor view holding the action bar and
// the content frame, laid out and drawn by a ViewRootImpl), the ActionBar with tabs, the engine that runs
// fragment transactions and lifecycles for both fragment kinds, and Instrumentation, which plays the
// system's part in creating and driving an application and its activities.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public bool Debuggable { get; set; }
		public string Label { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
	}

	public class Application : ContextWrapper
	{
		public Application () { }

		protected Application (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual void OnCreate () { }
	}

	public enum FragmentTransit
	{
		Unset = -1,
		None = 0,
		EnterMask = 4096,
		ExitMask = 8192,
		FragmentOpen = 4097,
		FragmentFade = 4099,
		FragmentClose = 8194,
	}

	public enum ActionBarNavigationMode
	{
		Standard = 0,
		List = 1,
		Tabs = 2,
	}

	public class Activity : ContextWrapper
	{

		public Activity ()
		{
			FragmentManager = new FragmentManager (new FragmentEngine (this));
		}

		/// <summary>Builds the window: the decor (action bar above the content frame).</summary>
		void EnsureWindow ()
		{
			if (Window != null)
				return;
			var decor = new LinearLayout (this) { Orientation = Orientation.Vertical };
			ActionBar = new ActionBar (this);
			decor.AddView (ActionBar.View, new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
			var content = new FrameLayout (this) { Id = Android.Resource.Id.Content };
			decor.AddView (content, new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, 0, 1f));
			decor.Focusable = true;
			Window = new Window (decor);
			ContentFrame = content;
		}

		public Window Window { get; private set; }
		internal FrameLayout ContentFrame { get; private set; }
		public ActionBar ActionBar { get; private set; }
		public FragmentManager FragmentManager { get; }
		public Application Application { get; internal set; }
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; private set; }
		/// <summary>
		/// Title is only stored. Unlike Android's Activity title, setting it updates neither the
		/// window nor the action bar.
		/// </summary>
		public string Title { get; set; }
		public View CurrentFocus => Window?.CurrentFocus;

		/// <summary>The window on the screen, once the activity is resumed.</summary>
		public ViewRootImpl WindowRoot { get; internal set; }

		internal virtual IEnumerable<FragmentEngine> Engines => new [] { FragmentManager.Engine };

		public void SetContentView (View view)
		{
			EnsureWindow ();
			ContentFrame.RemoveAllViews ();
			ContentFrame.AddView (view, new FrameLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}

		public T FindViewById<T> (int id) where T : View
		{
			EnsureWindow ();
			return Find (Window.DecorView, id) as T;
		}

		public View FindViewById (int id) => FindViewById<View> (id);

		static View Find (View view, int id)
		{
			if (view.Id == id)
				return view;
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++) {
					var found = Find (group.GetChildAt (i), id);
					if (found != null)
						return found;
				}
			return null;
		}

		/// <summary>Runs the action now on the main thread, or queues it there from another thread.</summary>
		public void RunOnUiThread (Action action)
		{
			if (Looper.MainLooper.IsCurrentThread)
				action ();
			else
				new Handler (Looper.MainLooper).Post (action);
		}

		/// <summary>
		/// Finish only sets IsFinishing. Unlike on Android, finishing does not pause, stop or
		/// destroy the activity, so Instrumentation's calls must still do that.
		/// </summary>
		public virtual void Finish () => IsFinishing = true;

		/// <summary>Pops the fragment back stack, or finishes the activity when it is empty.</summary>
		public virtual void OnBackPressed ()
		{
			foreach (var engine in Engines.Reverse ())
				if (engine.Pop ())
					return;
			Finish ();
		}

		#region lifecycle (called by Instrumentation)

		/// <summary>
		/// These base bodies are empty, and the Perform methods never check that an override called
		/// them. Android throws SuperNotCalledException when an override of onCreate, onStart,
		/// onResume, onPause, onStop or onDestroy skips the base call.
		/// </summary>
		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		/// <summary>
		/// Neither Instrumentation nor the Perform methods call this, while Android calls it as the
		/// activity is stopped.
		/// </summary>
		protected virtual void OnSaveInstanceState (Bundle outState) { }
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig)
		{
			foreach (var e in Engines)
				e.DispatchConfigurationChanged (newConfig);
		}

		internal void PerformCreate (Bundle state)
		{
			EnsureWindow ();
			OnCreate (state);
			foreach (var e in Engines) e.MoveHost (FragmentState.Created);
		}

		internal void PerformStart ()
		{
			OnStart ();
			foreach (var e in Engines) e.MoveHost (FragmentState.Started);
		}

		internal void PerformResume ()
		{
			OnResume ();
			foreach (var e in Engines) e.MoveHost (FragmentState.Resumed);
		}

		internal void PerformPause ()
		{
			foreach (var e in Engines) e.MoveHost (FragmentState.Started);
			OnPause ();
		}

		internal void PerformStop ()
		{
			foreach (var e in Engines) e.MoveHost (FragmentState.Created);
			OnStop ();
		}

		internal void PerformDestroy ()
		{
			foreach (var e in Engines) e.MoveHost (FragmentState.None);
			OnDestroy ();
			IsDestroyed = true;
		}

		#endregion
	}

	/// <summary>The action bar: a title and, in tab mode, a strip of tabs (each its custom view or its text) that select on a tap.</summary>
	public class ActionBar : Java.Lang.Object
	{
		readonly Activity _Activity;
		readonly List<Tab> _Tabs = new List<Tab> ();
		readonly LinearLayout _Strip;
		readonly HorizontalScrollView _Scroller;

		internal ActionBar (Activity activity)
		{
			_Activity = activity;
			_Strip = new LinearLayout (activity) { Orientation = Orientation.Horizontal };
			var density = activity.Resources?.DisplayMetrics.Density ?? 1f;
			_Strip.SetMinimumHeight ((int)Math.Round (48 * density));
			// The tabs sit in a horizontal scroller, each as wide as its header, as Android's
			// scrolling tab container lays them out.
			_Scroller = new HorizontalScrollView (activity);
			_Scroller.AddView (_Strip, new FrameLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
			_Scroller.Visibility = ViewStates.Gone;
		}

		public View View => _Scroller;

		ActionBarNavigationMode _NavigationMode;

		public ActionBarNavigationMode NavigationMode {
			get => _NavigationMode;
			set {
				_NavigationMode = value;
				_Scroller.Visibility = value == ActionBarNavigationMode.Tabs && IsShowing ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		/// <summary>
		/// Title is only stored. View holds just the tab scroller, so no title is drawn, unlike on
		/// Android's action bar.
		/// </summary>
		public string Title { get; set; }
		public bool IsShowing { get; private set; } = true;
		public void Hide () { IsShowing = false; _Scroller.Visibility = ViewStates.Gone; }
		public void Show () { IsShowing = true; NavigationMode = _NavigationMode; }
		/// <summary>
		/// Both are ignored here. On Android they switch the title and home display options.
		/// </summary>
		public void SetDisplayShowTitleEnabled (bool showTitle) { }
		public void SetDisplayShowHomeEnabled (bool showHome) { }

		public int TabCount => _Tabs.Count;
		/// <summary>
		/// An index out of range gives null in this stub, unlike Android, which throws.
		/// </summary>
		public Tab GetTabAt (int index) => index >= 0 && index < _Tabs.Count ? _Tabs [index] : null;
		public Tab SelectedTab { get; private set; }
		public int SelectedNavigationIndex => SelectedTab?.Position ?? -1;

		public Tab NewTab () => new Tab (this);

		public void AddTab (Tab tab) => AddTab (tab, _Tabs.Count == 0);

		/// <summary>Adds the tab at the end; the first tab added is selected, as on Android.</summary>
		public void AddTab (Tab tab, bool setSelected)
		{
			_Tabs.Add (tab);
			var cell = new FrameLayout (_Activity) { Clickable = true };
			var content = tab.CustomView ?? new TextView (_Activity) { Text = tab.Text ?? string.Empty, Gravity = GravityFlags.Center };
			(content.Parent as ViewGroup)?.RemoveView (content);
			var size = content.LayoutParameters ?? new ViewGroup.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			cell.AddView (content, new FrameLayout.LayoutParams (size.Width, size.Height, GravityFlags.Center));
			cell.Click += (s, e) => SelectTab (tab);
			tab.Cell = cell;
			_Strip.AddView (cell, new LinearLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
			if (setSelected)
				SelectTab (tab);
		}

		public void RemoveAllTabs ()
		{
			_Tabs.Clear ();
			_Strip.RemoveAllViews ();
			SelectedTab = null;
		}

		public void SetSelectedNavigationItem (int position) => SelectTab (GetTabAt (position));

		/// <summary>Unselects the old tab and selects the new one (reselects when it is the same), each with a transaction committed after the listeners.</summary>
		public void SelectTab (Tab tab)
		{
			var ft = _Activity.FragmentManager.BeginTransaction ();
			if (tab != null && tab == SelectedTab) {
				tab.RaiseReselected (ft);
			} else {
				var old = SelectedTab;
				SelectedTab = tab;
				if (old != null) {
					old.Cell.Selected = false;
					old.RaiseUnselected (ft);
				}
				if (tab != null) {
					tab.Cell.Selected = true;
					tab.RaiseSelected (ft);
				}
			}
			if (!ft.IsEmpty)
				ft.Commit ();
		}

		public class TabEventArgs : EventArgs
		{
			public TabEventArgs (FragmentTransaction ft) { FragmentTransaction = ft; }
			public FragmentTransaction FragmentTransaction { get; }
		}

		public interface ITabListener
		{
			void OnTabSelected (Tab tab, FragmentTransaction ft);
			void OnTabUnselected (Tab tab, FragmentTransaction ft);
			void OnTabReselected (Tab tab, FragmentTransaction ft);
		}

		public class Tab : Java.Lang.Object
		{
			readonly ActionBar _Bar;
			internal Tab (ActionBar bar) { _Bar = bar; }

			internal FrameLayout Cell { get; set; }

			public string Text { get; private set; }
			/// <summary>
			/// Icon is only stored. A tab's cell shows its custom view or its text, never the icon
			/// that Android draws.
			/// </summary>
			public int Icon { get; private set; }
			public View CustomView { get; private set; }
			public object Tag { get; private set; }
			public int Position => _Bar._Tabs.IndexOf (this);
			public ITabListener Listener { get; private set; }

			public Tab SetText (string text) { Text = text; return this; }
			public Tab SetIcon (int resId) { Icon = resId; return this; }
			public Tab SetCustomView (View view) { CustomView = view; return this; }
			public Tab SetTag (object tag) { Tag = tag; return this; }
			public Tab SetTabListener (ITabListener listener) { Listener = listener; return this; }
			public void Select () => _Bar.SelectTab (this);

			public event EventHandler<TabEventArgs> TabSelected;
			public event EventHandler<TabEventArgs> TabUnselected;
			public event EventHandler<TabEventArgs> TabReselected;

			internal void RaiseSelected (FragmentTransaction ft) { Listener?.OnTabSelected (this, ft); TabSelected?.Invoke (this, new TabEventArgs (ft)); }
			internal void RaiseUnselected (FragmentTransaction ft) { Listener?.OnTabUnselected (this, ft); TabUnselected?.Invoke (this, new TabEventArgs (ft)); }
			internal void RaiseReselected (FragmentTransaction ft) { Listener?.OnTabReselected (this, ft); TabReselected?.Invoke (this, new TabEventArgs (ft)); }
		}
	}

	#region fragment engine

	public enum FragmentState
	{
		None = 0,
		Created = 1,
		Started = 2,
		Resumed = 3,
	}

	/// <summary>What the engine needs of a fragment of either kind (Android.App or the support library).</summary>
	public interface IFragmentLifecycle
	{
		FragmentState State { get; set; }
		bool IsAdded { get; set; }
		bool IsDetached { get; set; }
		bool IsHidden { get; set; }
		bool IsRemoving { get; set; }
		bool IsResumed { get; set; }
		bool RetainInstance { get; }
		int Id { get; set; }
		string Tag { get; set; }
		View View { get; set; }
		void Attach (Activity activity, object manager);
		void Detached ();
		void OnCreate (Bundle savedInstanceState);
		View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState);
		void OnActivityCreated (Bundle savedInstanceState);
		void OnStart ();
		void OnResume ();
		void OnPause ();
		void OnStop ();
		void OnDestroyView ();
		void OnDestroy ();
		void OnHiddenChanged (bool hidden);
		void OnConfigurationChanged (Android.Content.Res.Configuration newConfig);
		Animator CreateAnimator (FragmentTransit transit, bool enter);
	}

	public enum OpKind { Add, Replace, Remove, Hide, Show, Detach, Attach }

	public sealed class Op
	{
		public OpKind Kind;
		public IFragmentLifecycle Fragment;
		public int ContainerId;
		public string Tag;
		internal List<IFragmentLifecycle> Replaced = new List<IFragmentLifecycle> ();
	}

	public sealed class BackStackRecord
	{
		public readonly List<Op> Ops = new List<Op> ();
		public FragmentTransit Transit = FragmentTransit.None;
		public bool AddToBackStack;
		public string Name;
	}

	/// <summary>
	/// Runs one activity's fragments: transactions move fragments in and out of containers, and each
	/// fragment follows the activity's state (created, started, resumed) through its callbacks.
	/// </summary>
	public sealed class FragmentEngine
	{
		readonly Activity _Host;
		readonly List<BackStackRecord> _Pending = new List<BackStackRecord> ();
		readonly List<BackStackRecord> _BackStack = new List<BackStackRecord> ();
		FragmentState _HostState = FragmentState.None;
		object _Manager;

		public FragmentEngine (Activity host) { _Host = host; }

		internal object Manager { get => _Manager; set => _Manager = value; }

		public List<IFragmentLifecycle> Added { get; } = new List<IFragmentLifecycle> ();
		public int BackStackCount => _BackStack.Count;

		public IFragmentLifecycle FindByTag (string tag) => Added.LastOrDefault (f => f.Tag == tag);
		public IFragmentLifecycle FindById (int id) => Added.LastOrDefault (f => f.Id == id);

		public int Commit (BackStackRecord record)
		{
			_Pending.Add (record);
			new Handler (Looper.MainLooper).Post (() => ExecutePending ());
			return record.AddToBackStack ? _BackStack.Count + _Pending.Count (r => r.AddToBackStack) - 1 : -1;
		}

		public bool ExecutePending ()
		{
			bool any = false;
			while (_Pending.Count > 0) {
				var record = _Pending [0];
				_Pending.RemoveAt (0);
				Run (record);
				any = true;
			}
			return any;
		}

		void Run (BackStackRecord record)
		{
			foreach (var op in record.Ops) {
				switch (op.Kind) {
				case OpKind.Add:
					op.Fragment.Tag = op.Tag ?? op.Fragment.Tag;
					op.Fragment.Id = op.ContainerId;
					AddFragment (op.Fragment, record.Transit, true);
					break;
				case OpKind.Replace:
					op.Replaced = Added.Where (f => f.Id == op.ContainerId && f != op.Fragment).ToList ();
					foreach (var old in op.Replaced)
						RemoveFragment (old, record.Transit);
					op.Fragment.Tag = op.Tag ?? op.Fragment.Tag;
					op.Fragment.Id = op.ContainerId;
					AddFragment (op.Fragment, record.Transit, true);
					break;
				case OpKind.Remove: RemoveFragment (op.Fragment, record.Transit); break;
				case OpKind.Hide: SetHidden (op.Fragment, true); break;
				case OpKind.Show: SetHidden (op.Fragment, false); break;
				case OpKind.Detach: DetachFragment (op.Fragment, record.Transit); break;
				case OpKind.Attach: AttachFragment (op.Fragment, record.Transit); break;
				}
			}
			if (record.AddToBackStack)
				_BackStack.Add (record);
		}

		public void PostPop () => new Handler (Looper.MainLooper).Post (() => Pop ());

		/// <summary>Undoes the last back-stack transaction, its operations in reverse; answers false when the stack is empty.</summary>
		public bool Pop ()
		{
			ExecutePending ();
			if (_BackStack.Count == 0)
				return false;
			var record = _BackStack [_BackStack.Count - 1];
			_BackStack.RemoveAt (_BackStack.Count - 1);
			// Only FragmentOpen is reversed here. Android's pop also turns FragmentClose into
			// FragmentOpen.
			var transit = record.Transit == FragmentTransit.FragmentOpen ? FragmentTransit.FragmentClose : record.Transit;
			foreach (var op in Enumerable.Reverse (record.Ops)) {
				switch (op.Kind) {
				case OpKind.Add: RemoveFragment (op.Fragment, transit); break;
				case OpKind.Replace:
					RemoveFragment (op.Fragment, transit);
					foreach (var old in op.Replaced)
						AddFragment (old, transit, true);
					break;
				case OpKind.Remove: AddFragment (op.Fragment, transit, true); break;
				case OpKind.Hide: SetHidden (op.Fragment, false); break;
				case OpKind.Show: SetHidden (op.Fragment, true); break;
				case OpKind.Detach: AttachFragment (op.Fragment, transit); break;
				case OpKind.Attach: DetachFragment (op.Fragment, transit); break;
				}
			}
			return true;
		}

		void AddFragment (IFragmentLifecycle f, FragmentTransit transit, bool animate)
		{
			if (f.IsAdded)
				throw new InvalidOperationException ("Fragment already added: " + f);
			Added.Add (f);
			f.IsAdded = true;
			f.IsRemoving = false;
			f.IsDetached = false;
			MoveTo (f, _HostState, transit);
		}

		void RemoveFragment (IFragmentLifecycle f, FragmentTransit transit)
		{
			f.IsRemoving = true;
			MoveTo (f, FragmentState.None, transit);
			Added.Remove (f);
			f.IsAdded = false;
		}

		void DetachFragment (IFragmentLifecycle f, FragmentTransit transit)
		{
			if (f.IsDetached)
				return;
			Down (f, FragmentState.Created, transit);
			DestroyView (f, transit);
			// The fragment stays in Added with IsAdded true. On Android, detaching removes it from
			// the added list and isAdded turns false.
			f.IsDetached = true;
		}

		void AttachFragment (IFragmentLifecycle f, FragmentTransit transit)
		{
			if (!f.IsDetached)
				return;
			f.IsDetached = false;
			CreateView (f, transit);
			Up (f, _HostState);
		}

		void SetHidden (IFragmentLifecycle f, bool hidden)
		{
			if (f.IsHidden == hidden)
				return;
			f.IsHidden = hidden;
			if (f.View != null)
				f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
			f.OnHiddenChanged (hidden);
		}

		/// <summary>Moves every added fragment with the activity.</summary>
		public void MoveHost (FragmentState state)
		{
			_HostState = state;
			foreach (var f in Added.ToList ())
				MoveTo (f, state, FragmentTransit.None);
			if (state == FragmentState.None)
				Added.Clear ();
		}

		public void DispatchConfigurationChanged (Android.Content.Res.Configuration config)
		{
			foreach (var f in Added.ToList ())
				f.OnConfigurationChanged (config);
		}

		void MoveTo (IFragmentLifecycle f, FragmentState target, FragmentTransit transit)
		{
			if (f.IsDetached && target > FragmentState.Created)
				target = FragmentState.Created;
			if (target > f.State || (f.State == FragmentState.None && target == FragmentState.Created && !f.IsDetached && f.View == null))
				Up (f, target, transit);
			else if (target < f.State)
				Down (f, target, transit);
		}

		void Up (IFragmentLifecycle f, FragmentState target, FragmentTransit transit = FragmentTransit.None)
		{
			if (f.State == FragmentState.None && target >= FragmentState.Created) {
				f.Attach (_Host, Manager);
				// savedInstanceState is always null here, and so are the states given to
				// OnCreateView and OnActivityCreated. Fragments get no saved state, unlike on
				// Android after recreation.
				f.OnCreate (null);
				f.State = FragmentState.Created;
				if (!f.IsDetached)
					CreateView (f, transit);
			}
			if (f.State == FragmentState.Created && target >= FragmentState.Started) {
				f.OnStart ();
				f.State = FragmentState.Started;
			}
			if (f.State == FragmentState.Started && target >= FragmentState.Resumed) {
				f.OnResume ();
				f.IsResumed = true;
				f.State = FragmentState.Resumed;
			}
		}

		void Down (IFragmentLifecycle f, FragmentState target, FragmentTransit transit)
		{
			if (f.State == FragmentState.Resumed && target < FragmentState.Resumed) {
				f.OnPause ();
				f.IsResumed = false;
				f.State = FragmentState.Started;
			}
			if (f.State == FragmentState.Started && target < FragmentState.Started) {
				f.OnStop ();
				f.State = FragmentState.Created;
			}
			if (f.State == FragmentState.Created && target < FragmentState.Created) {
				DestroyView (f, transit);
				// A retained fragment that is not being removed skips OnDestroy here even when the
				// activity is destroyed for good. Android skips it only while the fragment is kept
				// across the activity's recreation.
				if (!f.RetainInstance || f.IsRemoving)
					f.OnDestroy ();
				f.State = FragmentState.None;
				f.Detached ();
			}
		}

		void CreateView (IFragmentLifecycle f, FragmentTransit transit)
		{
			var container = f.Id != 0 ? _Host.FindViewById<ViewGroup> (f.Id) : null;
			var view = f.OnCreateView (LayoutInflater.From (_Host), container, null);
			f.View = view;
			if (view != null && container != null) {
				container.AddView (view);
				if (f.IsHidden)
					view.Visibility = ViewStates.Gone;
				RunAnimator (f, transit, true);
			}
			f.OnActivityCreated (null);
		}

		void DestroyView (IFragmentLifecycle f, FragmentTransit transit)
		{
			var view = f.View;
			if (view == null)
				return;
			RunAnimator (f, transit, false);
			f.OnDestroyView ();
			(view.Parent as ViewGroup)?.RemoveView (view);
			f.View = null;
		}

		static void RunAnimator (IFragmentLifecycle f, FragmentTransit transit, bool enter)
		{
			if (transit == FragmentTransit.None || transit == FragmentTransit.Unset)
				return;
			var animator = f.CreateAnimator (transit, enter);
			if (animator != null) {
				animator.SetTarget (f.View);
				animator.Start ();
			}
		}
	}

	#endregion

	/// <summary>
	/// Plays the system's part for one package: creates its Application with a base context, creates
	/// activities in the application, moves them through their lifecycle and shows the resumed one in a
	/// window of the screen's size.
	/// </summary>
	public sealed class Instrumentation
	{
		/// <summary>The app's process starts in the package's environment (AndroidEnvironment.SetProcessHome).</summary>
		public Instrumentation (ContextImpl context)
		{
			Context = context;
			Android.Runtime.AndroidEnvironment.SetProcessHome (context);
		}

		public ContextImpl Context { get; }
		public Application Application { get; private set; }

		public T NewApplication<T> (Func<T> create) where T : Application
		{
			var app = create ();
			app.AttachBaseContext (Context);
			Context.OuterContext = app;
			Application = app;
			return app;
		}

		public void CallApplicationOnCreate (Application app) => app.OnCreate ();

		public T NewActivity<T> (Func<T> create) where T : Activity
		{
			var activity = create ();
			activity.AttachBaseContext (Context);
			activity.Application = Application;
			return activity;
		}

		/// <summary>Create, start and resume; the resumed activity's window is laid out and drawn on the main looper.</summary>
		public void Launch (Activity activity, Bundle savedInstanceState = null)
		{
			activity.PerformCreate (savedInstanceState);
			activity.PerformStart ();
			activity.PerformResume ();
			var metrics = Context.Resources.DisplayMetrics;
			if (activity.WindowRoot == null)
				activity.WindowRoot = new ViewRootImpl (activity.Window.DecorView, metrics.WidthPixels, metrics.HeightPixels);
			Looper.MainLooper.RunUntilIdle ();
		}

		public void CallActivityOnPause (Activity activity) => activity.PerformPause ();
		public void CallActivityOnStop (Activity activity) => activity.PerformStop ();
		public void CallActivityOnResume (Activity activity) => activity.PerformResume ();
		public void CallActivityOnStart (Activity activity) => activity.PerformStart ();

		public void CallActivityOnDestroy (Activity activity)
		{
			activity.PerformDestroy ();
			activity.WindowRoot?.Detach ();
			activity.WindowRoot = null;
		}
	}
}
