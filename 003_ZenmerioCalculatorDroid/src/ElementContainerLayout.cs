/*
 * Hosts one native view tree built from an IElement model inside a FrameLayout. CreateContentView
 * optionally clears the model's caches, asks AndroidTreeFactory to build the tree at a given size
 * and add it to this layout, then records the result as View. NativeView exposes View as an
 * INativeElement so UpdateAllLayouts can push the model's layout into it.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Debugging;
using System.Drawing;
using System.Linq;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
    public class ElementContainerLayout : FrameLayout
    {

        public ElementContainerLayout(Context context) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// Chains to the Context constructor, which already calls Initialize, so Initialize runs
        /// twice here; it only sets Focusable.
        /// </summary>
        public ElementContainerLayout(Android.App.Fragment fragment) : this(fragment.Activity)
        {
            Initialize();
        }

        public ElementContainerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ElementContainerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize() {
            Focusable = false;
        }

        public void UpdateAllLayouts()
        {
            var nativeView = this.NativeView;
            // Requires View to be an INativeElement; otherwise NativeView is null.
            nativeView.UpdateLayoutFromModel();
        }

        public Android.Views.View View { get; set; }
        public INativeElement NativeView { get { var retVal = View as INativeElement; return retVal; } }

        /// <summary>
        /// Removes the previous view but does not add the new one, because the factory call in
        /// CreateContentView has already added it.
        /// </summary>
        public void SetElementLayout(Android.Views.View layout)
        {
            var contentView = View;
            if (contentView != null) {
                this.RemoveView(contentView);
            }
            View = layout;
        }

        public void RemoveContentView()
        {
            var contentView = View;
            if (contentView != null) {
                this.RemoveView(contentView);
                this.View = null;
            }
        }

        public Android.Views.View CreateContentView(IElement element, SizeF available)
        {
            var width = available.Width;
            var height = available.Height;

            // Caches are cleared only when the element was laid out before, so the tree is built
            // from fresh measurements.
            if (element.HasLayout) {
                element.ClearAllCachesTree(ElementChildTypes.All);
            }

            IElement model = element;
            // Origin is 0,0 and the size is the available size; the list adapter passes
            // float.MaxValue as the height so only the width constrains layout.
            RectangleF precomputeLayoutArranged = new RectangleF(0, 0, width, height);
            var inflater = AndroidTreeFactory.Factory;
            var view = inflater.CreateAndAddGenericNativeTree(model, this, precomputeLayoutArranged);
            SetElementLayout(view);
            return view;
        }
    }
}
