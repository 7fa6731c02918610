/*
 * Adapts a ListViewModel to an Android list. Each row position maps to the model's element, and
 * each row view is an AndroidElementContainerLayout whose content is built from that element at
 * the model's arranged width.
 */
using System.Drawing;
using Android.Widget;
using Zenmerio.Common.Graphics.ListView;
using Android.Views;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Common = Zenmerio.Common;

using Splat;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Zenmerio.Droid
	{
	public class AndroidListAdapter : BaseAdapter<IElement>
		{
		
		public AndroidListAdapter(Context context, ListViewModel model)
			{
			Context = context;
			Model = model;
			}

		public ListViewModel Model { get; set; }

		public override int Count { get { return Model.Count; } }
		protected Context Context { get; set; }

		public override IElement this[int position]
			{
			get { return Model.GetElement(position); }
			}

		public override long GetItemId(int position)
			{
			// The position doubles as the id, so an id names a row only while the model's order
			// stays the same.
			return position;
			}

		public virtual Drawable GetBackgroundDrawable(IElement element)
			{
			var selectedLogical = element.GetSelectedBackgroundColor();
			var defaultLogical = element.GetBackgroundColor();
			// A missing selected colour falls back to transparent, so a selected row then shows no
			// background colour.
			var selectedBackground = selectedLogical ?? System.Drawing.Color.Transparent;
			var d = StateListDrawableAdditions.SelectionDrawable(defaultLogical, selectedBackground);
			return d;
			}

		public override View GetView(int position, View convertView, ViewGroup parent)
			{

			AndroidElementContainerLayout layout = null;

			var element = this[position];

			// The background is set on every call, so a recycled layout takes the drawable of
			// the element it now shows.
			layout = convertView as AndroidElementContainerLayout;
			var c = Context;
			// A convertView of any other type fails the cast, and a new layout is built instead of
			// reused.
			if (layout == null)
				{
				layout = new AndroidElementContainerLayout(c);
				}
			var d = GetBackgroundDrawable(element);
			layout.Background = d;
			layout.LayoutParameters = new global::Android.Widget.AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

			var width = Model.Arranged.Width;
			// Height is unbounded, so the content is laid out at its natural height against a
			// fixed width; a width of 320 gives a 320 by float.MaxValue constraint.
			var empty = new SizeF(width, float.MaxValue);
			layout.CreateContentView(element, empty, true);
			return layout;
			}

		}
	}
