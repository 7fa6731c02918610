/*
 * Builds list models as AndroidScrollListView. The constructor delegate passes each ListViewModel
 * and its parent ViewGroup to AndroidScrollListView.GetOrCreate and returns that view unchanged.
 */
using System;
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Droid
{
    public class AndroidScrollListViewFactory : NativeViewFactory<Android.Views.View, Android.Views.ViewGroup, ListViewModel, AndroidScrollListView>
    {
        public AndroidScrollListViewFactory() : base()
        {
        }


        public override Func<ListViewModel, ViewGroup, AndroidScrollListView> GetConstructor()
        {
            return (e, parent) =>
            {
                var result = AndroidScrollListView.GetOrCreate(parent, e);
                return result;
            };
        }
    }
}
