/*
 * Feeds the rows of one list section model to an Android list view. Count and items come straight
 * from the model, and each row's id is its position. GetView fills a recycled or new container
 * with the element's content and a background that reflects selection.
 */
using Android.Widget;
using Android.Content;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Android.Views;
using Android.Runtime;
using System.Drawing;


namespace Zenmerio.Calculator.Droid
{
	public class AndroidListAdapter : BaseAdapter<IElement>
	{
		public AndroidListAdapter (Context context, ListViewSectionModel model)
		{
			Context = context;
			Model = model;
		}

		public ListViewSectionModel Model{ get; set; }
		public override int Count {
			get {
				var count = Model.Count;
				return count;
			}
		}

		protected Context Context{ get; set; }

		public override IElement this [int position] {
			get {
				var element = Model.GetElement (position);
				return element;
			}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		/// <summary>
		/// Reuses a recycled container when one exists. The background is chosen on every call,
		/// so a reused row takes the selection colours of the element it now shows.
		/// </summary>
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var element = this [position];

			var layout = convertView as AndroidElementContainerLayout;
			var context = Context;
			if (layout == null) {
				layout = new AndroidElementContainerLayout (context);
			}
			var selectedColor = element.GetSelectedBackgroundColor ();
			Android.Graphics.Drawables.Drawable drawable;
			// Without a selected colour the row uses the shared cell selector resource; otherwise
			// a drawable is built from the element's normal and selected colours.
			if (selectedColor == null) {
				var resId = Resource.Drawable.CellBackgroundShapeSelector;
				drawable = Context.Resources.GetDrawable (resId);
			} else {
				var normal = element.GetBackgroundColor ();
				var selected = selectedColor.Value;
				drawable = StateListDrawableAdditions.SelectionDrawable (normal, selected);
			}
			layout.Background = drawable;
			layout.LayoutParameters = new AbsListView.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

			var width = this.Model.Arranged.Width;
			// Width is fixed to the section's arranged width and height is unbounded, so the
			// content decides how tall the row is.
			var desiredSize = new SizeF (width, float.MaxValue);
			layout.CreateContentView (element, desiredSize);

			return layout;
		}
	}
}
