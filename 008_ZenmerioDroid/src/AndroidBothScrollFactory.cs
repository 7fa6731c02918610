/*
 * Supplies the native-view factory with a constructor. Given a scroll element and its parent
 * group, the constructor returns whatever AndroidBothScrollView.GetOrCreate gives for that pair.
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
	public class AndroidBothScrollFactory :
		NativeViewFactory<View, ViewGroup, ScrollElement, AndroidBothScrollView>
	{
		public override
			Func<ScrollElement, ViewGroup, AndroidBothScrollView> GetConstructor()
		{
			return
				(e, parent) =>
				{
					var result = AndroidBothScrollView.GetOrCreate(parent, e);
					return result;
				};
		}
	}
}
