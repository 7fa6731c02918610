/*
 * Tab context stack whose entries are AndroidScreenContextFragment objects. The constructor gives
 * the base AndroidFragmentFactory.FromScreenContext, which builds each fragment from a screen
 * context. Fragments exposes the base's ScreenContextGetters list. DebugLog builds a debug string
 * for each fragment and marks detached ones.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Droid
{
	public class AndroidTabContextStack:
		TabContextStack<AndroidScreenContextFragment>
	{
		public List<AndroidScreenContextFragment> Fragments
		{
			get
			{
				return ScreenContextGetters;
			}
		}

		public void DebugLog()
		{
			var fragments = Fragments;
			foreach (var f in fragments)
			{
				var result = CommonDebug.GetDebugString(f);
				if (f.IsDetached)
				{
					result += " DETACHED";
				}
			}
		}

		public AndroidTabContextStack(Tab tab) : base(tab, (sc) => AndroidFragmentFactory.FromScreenContext(sc))
		{
		}
	}
}
