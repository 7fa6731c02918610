/*
 * Hosts native Android views for core elements and lets children be added or removed at runtime. A
 * core element is turned into a native view tree by the shared tree factory, which also attaches
 * it here. Removing core children and adding trees with bounds are both handed to separate
 * implementation methods.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
    public class AndroidMutableElementParentLayout : AndroidElementParentLayout, IMutableNativeElementParent<Android.Views.View, ViewGroup>
    {
        public AndroidMutableElementParentLayout(Context context) : base(context)
        {
        }

        public AndroidMutableElementParentLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AndroidMutableElementParentLayout(Context context, IAttributeSet attrs, int defStyle) : base(context,
            attrs, defStyle)
        {
        }

        public AndroidMutableElementParentLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void AddNativeChild (Android.Views.View child)
        {
            // Android refuses to add a view that still has a parent, so the child is first
            // detached from whichever ViewGroup holds it.
            var oldParent = child.Parent;
            (oldParent as ViewGroup)?.RemoveView(child);
            AddView(child);
        }

        public void AddNativeChild(IElement coreChild)
        {
            var tree = AndroidTreeFactory.Factory;
            var child = tree.CreateAndAddGenericNativeTree(coreChild, this);
            // Runs only after the factory has built the tree and attached it here, so the layout
            // params come from the model.
            child.UpdateLayoutParamsFromModel();
        }

        public void RemoveNativeChild(Android.Views.View child)
        {
            RemoveView(child);
        }

        public bool RemoveNativeChild(IElement coreChild)
        {
            return this.RemoveNativeChildImplementation(coreChild);
        }

        public INativeElement AddNativeTree(IElement coreChild, RectangleF bounds)
        {
            var result = this.AddNativeTreeImplementation(coreChild, bounds);
            // The cast gives null when the implementation returns something that is not an
            // INativeElement.
            return result as INativeElement;
        }
    }
}
