/*
 * Gives the native-view factory a constructor. It maps a scroll element and its parent group to
 * the AndroidHorizontalScrollView that GetOrCreate returns for them.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Droid
{
	public class AndroidHorizontalScrollFactory :
		NativeViewFactory<View, ViewGroup, ScrollElement, AndroidHorizontalScrollView>
	{
		public AndroidHorizontalScrollFactory()
		{
		}

		public override
			Func<ScrollElement, ViewGroup, AndroidHorizontalScrollView> GetConstructor()
		{
			return
				(e, parent) =>
				{
					var context = parent.Context;
					var result = AndroidHorizontalScrollView.GetOrCreate(parent, e);
					return result;
				};
		}
	}
}
