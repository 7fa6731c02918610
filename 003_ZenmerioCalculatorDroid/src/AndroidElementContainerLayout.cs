using Android.Content;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Android element container layout is an element parent that includes the Element that
	/// is its content.
	/// </summary>
	public class AndroidElementContainerLayout : AndroidMutableElementParentLayout, IMutableNativeElementParent<View, ViewGroup>
	{
		public AndroidElementContainerLayout (Context context) : base (context)
		{
			Initialize ();
		}

		/// <summary>
		/// The fragment must be attached to an activity, since its Activity supplies the context.
		/// </summary>
		public AndroidElementContainerLayout (Fragment fragment)
			: this ((Context)fragment.Activity)
		{
			Initialize ();
		}

		public AndroidElementContainerLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Initialize ();
		}

		public AndroidElementContainerLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			Initialize ();
		}

		private void Initialize ()
		{
			// The container itself never takes focus, so focus goes to the content views.
			this.Focusable = false;
		}

		/// <summary>
		/// Updates the layouts of the things we would like to layout
		/// </summary>
		public void UpdateAllLayouts ()
		{
			var nativeView = this.NativeView;
			if (nativeView != null) {
				nativeView.UpdateLayoutFromModel ();
			}
		}


		/// <summary>
		/// View presenting the body (content)
		/// </summary>
		/// <value>The element layout.</value>
		public View View { get; set; }

		/// <summary>
		/// Gives you the cast setting on the GetElementLayout.
		/// </summary>
		/// <value>The native view.</value>
		public INativeElement NativeView {
			get {
				return View as INativeElement;
			}
		}

		/// <summary>
		/// Sets the element layout.
		/// </summary>
		/// <param name="layout">Layout to set.</param>
		public void SetElementLayout(View layout)
		{
			// Only the old content view is removed; the new layout is not added here and must
			// already be a child.
			var existing = this.View;
			if (existing != null) {
				//Remove existing element content
				this.RemoveView (existing);
			}

			this.View = layout;
		}

		/// <summary>
		/// Removes the content view, so you have a blank parent element
		/// </summary>
		public void RemoveContentView() {
			var view = this.View;
			if (view != null) {
				this.RemoveView (view);
				this.View = null;
			}
		}

		public View CreateContentView(IElement element, SizeF available)
		{
			// Clearing the background and content layout tree stops cached child layouts from
			// outliving the new content view.
			if (element.HasLayout) {
				//We have to kill the link or the child's layouts will be cached forever
				IElementAdditions.ClearLayoutTree (element, ElementChildTypes.Background | ElementChildTypes.Content);
			}

			// The old content is replaced only after the new view has been built.
			var layout = this.CreateContentViewImplementation (element, available);

			this.SetElementLayout (layout);

			return layout;
		}
	}
}
