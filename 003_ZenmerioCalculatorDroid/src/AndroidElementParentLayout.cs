using System;
using System.Collections.Generic;
using System.Collections;


using Android.Content;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using System.Drawing;
using System.Diagnostics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Android element parent layout.
	/// </summary>
	public class AndroidElementParentLayout : FrameLayout, INativeElementParent<View, ViewGroup>, ISwitchToMainThread
	{
		public AndroidElementParentLayout (Context context) : base (context)
		{
			InitializeAsParent ();
		}

		/// <summary>
		/// Uses the fragment's activity as the context, so the fragment must already be attached or
		/// the context is null.
		/// </summary>
		public AndroidElementParentLayout (Fragment fragment)
			: this ((Context)fragment.Activity)
		{
			InitializeAsParent ();
		}

		public AndroidElementParentLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			InitializeAsParent ();
		}

		public AndroidElementParentLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			InitializeAsParent ();
		}

		/// <summary>
		/// The JNI constructor, used when Android re-creates the managed wrapper, skips
		/// InitializeAsParent.
		/// </summary>
		public AndroidElementParentLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Acts the on main thread.
		/// </summary>
		/// <param name="action">Action.</param>
		public void ActOnMainThread(Action action)
		{
			// Only when the view's context is an activity is the action queued on the UI thread;
			// otherwise it is recorded and dropped.
			this.RunOnUIThread (action);	//happens to be the same on Android.
		}

		private void InitializeAsParent ()
		{
		}

		/// <summary>
		/// Gets the native tree factory.
		/// </summary>
		/// <returns>The native tree factory.</returns>
		public INativeTreeFactory<View, ViewGroup> GetNativeTreeFactory()
		{
			INativeTreeFactory<View, ViewGroup> nativeTreeFactory = AndroidTreeFactory.Factory;

			return nativeTreeFactory;
		}

		/// <summary>
		/// Gets the native children.
		/// </summary>
		/// <returns>The native children.</returns>
		public IEnumerable<INativeElement> GetNativeElementChildren()
		{
			// Children that are not INativeElement, such as plain Android views, are skipped, so
			// the count may be smaller than ChildCount.
			int count = this.ChildCount;
			for (int i = 0; i < count; ++i ) {
				var child = this.GetChildAt (i);
				var iChild = child as INativeElement;
				if (iChild != null) {
					yield return iChild;
				}
			}
		}

		/// <summary>
		/// Gets the arranged rectangle for the element in the parent frame.
		/// </summary>
		/// <returns>The arranged.</returns>
		public RectangleF GetArranged()
		{
			return this.GetAndroidArranged ();
		}

		/// <summary>
		/// Short description of this control for debugging.
		/// </summary>
		public string ToShortString()
		{
			return this.ToAndroidShortString ();
		}

		/// <summary>
		/// The children of this object for dumping debug info about layout.
		/// </summary>
		/// <returns>The tree description children.</returns>
		public IEnumerable<Object> GetTreeDescriptionChildren()
		{
			return this.GetAndroidChildren ();
		}

		/// <summary>
		/// Only return TRUE if we really need the main thread to find the tree description children.
		/// </summary>
		/// <returns><c>true</c>, if for tree description was required, <c>false</c> otherwise.</returns>
		public bool RequiresMainThreadForTreeDescription()
		{
			// Android children can be read for debug dumps from any thread.
			return false;
		}
	}
}
