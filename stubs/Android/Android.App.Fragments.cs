// Stand-in for Android.App fragments: Fragment with its lifecycle, FragmentManager and FragmentTransaction
// (add, replace, remove, hide, show, attach, detach, the back stack), run by the FragmentEngine in Android.App.cs.
// Android.App.Fragments.cs and Android.Support.V4.App.cs hold the same classes for the two fragment kinds: keep them alike.
using System;
using System.Linq;
using Android.Animation;
using Android.Views;

namespace Android.App
{
	/// <summary>A fragment: its lifecycle callbacks are called by its FragmentManager as transactions and the activity move it.</summary>
	public class Fragment : Java.Lang.Object, Android.App.IFragmentLifecycle
	{
		public Fragment () { }

		protected Fragment (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Activity Activity { get; private set; }
		public Android.Content.Context Context => Activity;
		public FragmentManager FragmentManager { get; private set; }
		public View View { get; private set; }
		public Android.OS.Bundle Arguments { get; set; }
		public int Id { get; private set; }
		public string Tag { get; private set; }
		public Android.Content.Res.Resources Resources => Activity?.Resources;

		public bool IsAdded { get; private set; }
		public bool IsDetached { get; private set; }
		public bool IsHidden { get; private set; }
		/// <summary>
		/// Always false in this stub. On Android it is true for a fragment inflated from a layout's
		/// fragment tag.
		/// </summary>
		public bool IsInLayout => false;
		public bool IsRemoving { get; private set; }
		public bool IsResumed { get; private set; }
		public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible;
		public bool RetainInstance { get; set; }
		public virtual bool UserVisibleHint { get; set; } = true;

		public virtual void OnAttach (Android.App.Activity activity) { }
		public virtual void OnCreate (Android.OS.Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState) => null;
		public virtual void OnActivityCreated (Android.OS.Bundle savedInstanceState) { }
		public virtual void OnStart () { }
		public virtual void OnResume () { }
		public virtual void OnPause () { }
		public virtual void OnStop () { }
		public virtual void OnDestroyView () { }
		public virtual void OnDestroy () { }
		public virtual void OnDetach () { }
		public virtual void OnHiddenChanged (bool hidden) { }
		public virtual void OnSaveInstanceState (Android.OS.Bundle outState) { }
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }

		/// <summary>The animator for a transaction's transition; null (the default) for none.</summary>
		public virtual Animator OnCreateAnimator (FragmentTransit transit, bool enter, int nextAnim) => null;

		/// <summary>
		/// The nextAnim argument is always 0 here. Android passes the transaction's custom
		/// animation resource, which this stub's FragmentTransaction cannot set.
		/// </summary>
		Animator Android.App.IFragmentLifecycle.CreateAnimator (FragmentTransit transit, bool enter) => OnCreateAnimator (transit, enter, 0);

		#region IFragmentLifecycle

		Android.App.FragmentState Android.App.IFragmentLifecycle.State { get; set; }
		bool Android.App.IFragmentLifecycle.IsAdded { get => IsAdded; set => IsAdded = value; }
		bool Android.App.IFragmentLifecycle.IsDetached { get => IsDetached; set => IsDetached = value; }
		bool Android.App.IFragmentLifecycle.IsHidden { get => IsHidden; set => IsHidden = value; }
		bool Android.App.IFragmentLifecycle.IsRemoving { get => IsRemoving; set => IsRemoving = value; }
		bool Android.App.IFragmentLifecycle.IsResumed { get => IsResumed; set => IsResumed = value; }
		int Android.App.IFragmentLifecycle.Id { get => Id; set => Id = value; }
		string Android.App.IFragmentLifecycle.Tag { get => Tag; set => Tag = value; }
		View Android.App.IFragmentLifecycle.View { get => View; set => View = value; }

		void Android.App.IFragmentLifecycle.Attach (Android.App.Activity activity, object manager)
		{
			Activity = (Activity)activity;
			FragmentManager = (FragmentManager)manager;
			OnAttach (activity);
		}

		void Android.App.IFragmentLifecycle.Detached ()
		{
			OnDetach ();
			Activity = null;
			FragmentManager = null;
		}

		#endregion
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal FragmentManager (Android.App.FragmentEngine engine) { Engine = engine; engine.Manager = this; }

		internal Android.App.FragmentEngine Engine { get; }

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (Engine);

		public bool ExecutePendingTransactions () => Engine.ExecutePending ();

		public int BackStackEntryCount => Engine.BackStackCount;

		public void PopBackStack () => Engine.PostPop ();

		public bool PopBackStackImmediate () => Engine.Pop ();

		public Fragment FindFragmentByTag (string tag) => (Fragment)Engine.FindByTag (tag);

		public Fragment FindFragmentById (int id) => (Fragment)Engine.FindById (id);

		public System.Collections.Generic.IList<Fragment> Fragments => Engine.Added.OfType<Fragment> ().ToList ();
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly Android.App.FragmentEngine _Engine;
		readonly Android.App.BackStackRecord _Record = new Android.App.BackStackRecord ();

		internal FragmentTransaction (Android.App.FragmentEngine engine) { _Engine = engine; }

		FragmentTransaction Op (Android.App.OpKind kind, Fragment f, int containerId = 0, string tag = null)
		{
			_Record.Ops.Add (new Android.App.Op { Kind = kind, Fragment = f, ContainerId = containerId, Tag = tag });
			return this;
		}

		public FragmentTransaction Add (int containerViewId, Fragment fragment) => Op (Android.App.OpKind.Add, fragment, containerViewId);
		public FragmentTransaction Add (int containerViewId, Fragment fragment, string tag) => Op (Android.App.OpKind.Add, fragment, containerViewId, tag);
		public FragmentTransaction Add (Fragment fragment, string tag) => Op (Android.App.OpKind.Add, fragment, 0, tag);
		public FragmentTransaction Replace (int containerViewId, Fragment fragment) => Op (Android.App.OpKind.Replace, fragment, containerViewId);
		public FragmentTransaction Replace (int containerViewId, Fragment fragment, string tag) => Op (Android.App.OpKind.Replace, fragment, containerViewId, tag);
		public FragmentTransaction Remove (Fragment fragment) => Op (Android.App.OpKind.Remove, fragment);
		public FragmentTransaction Hide (Fragment fragment) => Op (Android.App.OpKind.Hide, fragment);
		public FragmentTransaction Show (Fragment fragment) => Op (Android.App.OpKind.Show, fragment);
		public FragmentTransaction Detach (Fragment fragment) => Op (Android.App.OpKind.Detach, fragment);
		public FragmentTransaction Attach (Fragment fragment) => Op (Android.App.OpKind.Attach, fragment);

		public FragmentTransaction SetTransition (Android.App.FragmentTransit transit)
		{
			_Record.Transit = transit;
			return this;
		}

		public FragmentTransaction AddToBackStack (string name)
		{
			_Record.AddToBackStack = true;
			_Record.Name = name;
			return this;
		}

		public bool IsEmpty => _Record.Ops.Count == 0;

		/// <summary>Queues the transaction on the main looper (ExecutePendingTransactions runs it now).</summary>
		public int Commit () => _Engine.Commit (_Record);

		/// <summary>
		/// This is the same as Commit here, since this stub's Commit has no saved-state check.
		/// Android's commit throws IllegalStateException once the activity's state is saved, and
		/// only this method skips that check.
		/// </summary>
		public int CommitAllowingStateLoss () => _Engine.Commit (_Record);
	}
}
