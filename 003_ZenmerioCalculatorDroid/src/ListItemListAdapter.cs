using Android.Content;
using Android.Graphics;
using Android.Widget;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Splat;
using System.Drawing;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
    /// <summary>
    /// Adapts one list section model to rows, each row an element container holding the native tree
    /// for one element.
    /// </summary>
    public class ListItemListAdapter : BaseAdapter<IElement>
    {


        public ListItemListAdapter(Context context, Zenmerio.Calculator.Core.ListView.ListViewSectionModel model)
        {
            Context = context;
            Model = model;
        }

        public ListViewSectionModel Model { get; set; }
        public override int Count { get { return Model.Count; } }
        protected Context Context { get; set; }

        public override IElement this[int position] { get { return Model.GetElement(position); } }

        /// <summary>
        /// The position doubles as the id, so ids are not stable when items move.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var element = this[position];
            var containerView = convertView as ElementContainerLayout;
            var context = this.Context;
            // The background is set on every call, so a recycled row takes the background
            // of the element it now shows.
            if (containerView == null) {
                containerView = new ElementContainerLayout(context);
            }
            {
                var selectedBackgroundColor = element.GetSelectedBackgroundColor();
                Android.Graphics.Drawables.Drawable background;
                if (!selectedBackgroundColor.HasValue) {
                    // A fixed drawable resource id used when the element gives no selected colour.
                    int resId = 2130837619;
                    background = Context.Resources.GetDrawable(resId);
                }
                else {
                    var bg = element.BackgroundColor;
                    var selectedBg = selectedBackgroundColor.Value;
                    background = StateListDrawableAdditions.SelectionDrawable(bg, selectedBg);
                }
                containerView.Background = background;
            }
            // Full width and wrapped height as list-row params, reassigned on every call.
            containerView.LayoutParameters = new Android.Widget.AbsListView.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            // This is not a bright choice, but it seems to work (probably because of a bad iOS parallel)
            // The problem is that to find the height, we have to know the width, and to know the width we have to know the height.
            float width = Model.Arranged.Width;
            // Width comes from the section, and the height is left unbounded so the element can
            // lay out at its natural height.
            SizeF availableSize = new SizeF(width, float.MaxValue);
            containerView.CreateContentView(element, availableSize);
            return containerView;
        }

    }

}
