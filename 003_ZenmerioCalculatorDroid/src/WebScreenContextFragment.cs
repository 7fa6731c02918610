/*
 * Keeps a screen's web content view alive between pauses instead of rebuilding it. On pause, if
 * the content view is an AndroidLayout, it is detached and cached. The next content creation
 * reattaches the cached view and lays the element tree out again at the container's size. Without
 * a cache, the base build runs.
 */
using System.Drawing;
using Android.Views;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Droid
{
    public class WebScreenContextFragment : ScreenContextFragment
    {
        public WebScreenContextFragment(IScreenContext context)
            : base(context)
        {
            var contextType = context.GetScreenContextType();
        }

        public AndroidLayout CacheWebView { get; set; }

        /// <summary>
        /// Only the base fragment pause runs here; the context pause, ad pause and save done by the
        /// base class's OnPause are not performed.
        /// </summary>
        public override void OnPause()
        {
            var layout = AdAndContentLayout;
            var parent = layout.ContentView;
            var web = layout.ContentViewContent;

            if (web is AndroidLayout)
            {
                CacheWebView = (AndroidLayout) web;
                // Detaching frees the view from its old parent so it can be added to a new
                // container later.
                parent.RemoveView(web);
            }

            CallFragmentOnPause();
        }

        private void UpdateWebViewState(AndroidLayout cache)
        {
            Core.Graphics.Native.NativeTreeWalker.UpdateLayout(cache);

            var test0 = cache.ToStringTree();
        }

        /// <summary>
        /// Reuses the cached view and clears the root's sub-element layouts. It then lays the root
        /// out at 0, 0 with the container's width and height before updating the cached native tree
        /// to match.
        /// </summary>
        protected override View CreateContentView(ElementContainerLayout layout)
        {
            View contentView;
            var cache = CacheWebView;

            if (cache != null)
            {
                contentView = cache;
                layout.SetElementLayout(cache);

                var width = layout.Width;
                var height = layout.Height;

                var root = GetElement();

                root.ClearLayoutTree(ElementChildTypes.Subs);
                var test1 = root.ToStringTree();

                RectangleF rect = new RectangleF(0, 0, width, height);
                root.Layout(rect);

                var test2 = root.ToStringTree();
                UpdateWebViewState(cache);
            }
            else
            {
                contentView = base.CreateContentView(layout);
            }

            return contentView;
        }
    }
}
