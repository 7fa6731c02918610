/*
 * Forwards this layout's size changes to an optional screen context so it can rescale components
 * from the old size to the new one.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Zenmerio.Droid
{
	using System.Drawing;
	using Android.Support.V4.App;
	using Common;
	using Common.Contexts;

	public class AndroidScreenContextElementContainerLayout : AndroidElementContainerLayout
	{
		private IScreenContext ScreenContext { get; set; }

		public AndroidScreenContextElementContainerLayout(Context context, IScreenContext screenContext) : base(context)
		{
			ScreenContext = screenContext;
		}

		/// <summary>
		/// A fragment that is not an AndroidScreenContextFragment yields a null screen context, so
		/// later resizes are skipped.
		/// </summary>
		public AndroidScreenContextElementContainerLayout(Fragment fragment) : this(fragment.Activity, (fragment as AndroidScreenContextFragment)?.GetScreenContext())
		{
		}

		public AndroidScreenContextElementContainerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public AndroidScreenContextElementContainerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
			base.OnSizeChanged(w, h, oldw, oldh);

			// Resizing needs a real previous size: 0x0 to 1080x1920 is ignored, but 1080x1920 to
			// 1920x1080 is forwarded.
			if (View != null && (oldw != w || oldh != h) && (oldw != 0 && oldh != 0))
				ScreenContext?.ResizeComponents(new SizeF(oldw, oldh), new SizeF(w, h), AppEnvironment.DefaultScreenElementMetadata, false);
		}
	}
}
