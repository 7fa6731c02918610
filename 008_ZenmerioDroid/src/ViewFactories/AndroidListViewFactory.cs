/*
 * Builds an AndroidListView for an element. The delegate casts the element to ListViewModel and
 * passes it, with the parent, to AndroidListView.GetOrCreate, which creates the view and adds it
 * to the parent.
 */
using System;
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Droid.ElementViews;
using Zenmerio.Droid.ViewFactories;

namespace Zenmerio.Droid.ViewFactories
{
    class AndroidListViewFactory : NativePlainViewFactory<Android.Views.View, Android.Views.ViewGroup, AndroidListView>
    {
        public AndroidListViewFactory() : base()
        {
        }


        public override Func<IElement, ViewGroup, AndroidListView> GetConstructor()
        {
            return (e, parent) =>
            {
                // The as cast yields null for any element that is not a ListViewModel.
                var listElement = e as ListViewModel;
                var result = AndroidListView.GetOrCreate(parent, listElement);
                return result;
            };
        }
    }
}
