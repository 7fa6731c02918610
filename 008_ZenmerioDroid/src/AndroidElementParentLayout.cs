/*
 * A FrameLayout that acts as a native parent for model elements. It hands out the shared Android
 * tree factory used to build native children, exposes those of its children that implement
 * INativeElement, and answers tree-description queries with its own short string and Android
 * children. Main-thread work is forwarded to the UI thread. The Java-handle constructor skips the
 * initialization hook, which is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Splat;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
    public class AndroidElementParentLayout
        : FrameLayout, INativeElementParent<View, ViewGroup>
    {
        public void ActOnMainThread(System.Action action)
            => this.RunOnUIThread(action);

        void InitializeAsParent()
        {
        }

        public AndroidElementParentLayout(Context context) : base(context)
        {
            InitializeAsParent();
        }

        public AndroidElementParentLayout(Android.App.Fragment fragment)
            : this(fragment.Activity)
        {
            InitializeAsParent();
        }

        public AndroidElementParentLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            InitializeAsParent();
        }

        public AndroidElementParentLayout(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            InitializeAsParent();
        }

        public AndroidElementParentLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public INativeTreeFactory<View, ViewGroup> GetNativeTreeFactory()
        {
            // Every instance returns the same factory from AndroidTreeFactory.Factory.
            INativeTreeFactory<View, ViewGroup> factory = AndroidTreeFactory.Factory;
            return factory;
        }

        public IEnumerable<INativeElement> GetNativeElementChildren()
        {
            // The iterator is lazy, so ChildCount is read only when enumeration starts; children
            // without INativeElement are skipped, as is the null GetChildAt returns for an index
            // that is no longer in range.
            var count = ChildCount;
            for (var i = 0; i < count; i++)
            {
                var view = GetChildAt(i);
                if (view is INativeElement nativeElement)
                    yield return nativeElement;
            }
        }

        public RectangleF GetArranged() => this.GetAndroidArranged();

        public string ToShortString() => this.ToAndroidShortString();
        public IEnumerable<object> GetTreeDescriptionChildren()
            => this.GetAndroidChildren();
        public bool RequiresMainThreadForTreeDescription() => false;

        public object GetNativeObject() => this;
    }//***** class AndroidElementParentLayout *****
}//***** namespace Zenmerio.Droid *****
