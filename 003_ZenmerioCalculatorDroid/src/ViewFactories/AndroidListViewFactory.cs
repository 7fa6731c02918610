/*
 * Supplies the delegate that the base factory uses to build an AndroidListView. The delegate takes
 * an element and a parent group, and passes the parent and the element, read as a list section
 * model, to AndroidListView.GetOrCreate.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Text;
using Android.Views;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Droid.ElementViews;

namespace Zenmerio.Calculator.Droid.ViewFactories
{
    class AndroidListViewFactory : NativePlainViewFactory<View, ViewGroup, AndroidListView>
    {
        public AndroidListViewFactory()
        {
        }

        public override Func<IElement, ViewGroup, AndroidListView> GetConstructor()
        {
            return (e, parent) =>
            {
                // The as cast yields null for any other element type, and that null is passed on
                // unchanged.
                var listModel = e as ListViewSectionModel;

                var ret = AndroidListView.GetOrCreate(parent, listModel);

                return ret;
            };
        }
    }
}
