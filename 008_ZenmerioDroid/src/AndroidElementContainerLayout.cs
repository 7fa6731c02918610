/*
 * Hosts one model-driven content view inside a mutable native parent layout. CreateContentView can
 * clear the element's existing layout tree, builds the native tree for it within the available
 * size, and records the resulting view, detaching any earlier one. UpdateAllLayouts then pushes
 * the model's layout into that recorded view, and RemoveContentView detaches it again. Every
 * constructor turns off focusability.
 */
using System.Drawing;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using SizeF = System.Drawing.SizeF;

namespace Zenmerio.Droid
{
    public class AndroidElementContainerLayout
        : AndroidMutableElementParentLayout, IMutableNativeElementParent<View, ViewGroup>
    {
        void Initialize()
        {
            Focusable = false;
        }

        public AndroidElementContainerLayout(Context context) : base(context)
        {
            Initialize();
        }

        public void UpdateAllLayouts()
        {
            // Requires a recorded content view that implements INativeElement, since NativeView is
            // null otherwise.
            var view = NativeView;
            view.UpdateLayoutFromModel();
        }

        public AndroidElementContainerLayout(Android.App.Fragment fragment)
            : this(fragment.Activity)
        {
            Initialize();
        }

        public AndroidElementContainerLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public AndroidElementContainerLayout(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }

        public Android.Views.View View { get; set; }
        public INativeElement NativeView => View as INativeElement;
        public void SetElementLayout(View layout)
        {
            // The previous view is detached first so a replaced view does not linger in this
            // layout; the new view is only recorded here.
            if (View != null)
                RemoveView(View);
            View = layout;
        }

        public void RemoveContentView()
        {
            if (View != null)
            {
                RemoveView(View);
                View = null;
            }
        }

        public View CreateContentView(
            IElement element,
            SizeF available,
            bool forceRelayout)
        {
            // Clearing the whole layout tree makes the model lay out again against available
            // instead of reusing an earlier result.
            if (forceRelayout && element.HasLayout)
                element.ClearLayoutTree(ElementChildTypes.All);

            var nativeElement = this.AddNativeTree(
                element,
                available);
            // The as cast yields null when the built tree is not an Android View, and that null
            // then clears the recorded view.
            var view = nativeElement as View;
            SetElementLayout(view);

            return view;
        }
    }//***** class AndroidElementContainerLayout *****
}//***** namespace Zenmerio.Droid *****
