/*
 * Gives the native view factory base a delegate that maps a list view section model and its parent
 * view group to an AndroidScrollListView obtained from GetOrCreate.
 */
using System;
using System.Drawing;

using Android.Graphics;
using Android.Widget;
using Android.Views;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidScrollListViewFactory : Zenmerio.Common.Graphics.Native.NativeViewFactory<View, ViewGroup, ListViewSectionModel, AndroidScrollListView>
    {
        public override Func<ListViewSectionModel, ViewGroup, AndroidScrollListView> GetConstructor()
        {
            return (ListViewSectionModel e, ViewGroup parent) =>
            {
				var a = AndroidScrollListView.GetOrCreate(parent, e);
                return a;
            };
        }
    }

}
