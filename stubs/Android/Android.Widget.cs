// Stand-in for Android.Widget: FrameLayout (margins and gravity), LinearLayout (weights), ScrollView
// and HorizontalScrollView (one child, measured unbounded along the scroll, scrolling clamped to it),
// TextView/EditText/Button/CheckBox drawing their text with Paint's metrics, ImageView, DatePicker,
// ListView filled from its adapter, RelativeLayout (margins only) and PopupMenu.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public enum ChoiceMode
	{
		None = 0,
		Single = 1,
		Multiple = 2,
	}

	static class GravityMath
	{
		/// <summary>The start of a box of size <paramref name="size"/> placed by gravity in [start, end), margins included.</summary>
		public static int Horizontal (GravityFlags gravity, int start, int end, int size, int leftMargin, int rightMargin)
		{
			// The relative Start and End flags fall through to their low bits here, so they act as
			// Left and Right. Right-to-left layout direction is never taken into account, unlike
			// Android, which resolves them by the view's layout direction.
			switch ((int)gravity & 7) {
			case 1: return start + (end - start - size) / 2 + leftMargin - rightMargin;
			case 5: return end - size - rightMargin;
			default: return start + leftMargin;
			}
		}

		public static int Vertical (GravityFlags gravity, int start, int end, int size, int topMargin, int bottomMargin)
		{
			switch ((int)gravity & 112) {
			case 16: return start + (end - start - size) / 2 + topMargin - bottomMargin;
			case 80: return end - size - bottomMargin;
			default: return start + topMargin;
			}
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public FrameLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }
		protected FrameLayout (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, GravityFlags gravity) : base (width, height) { Gravity = gravity; }
			public LayoutParams (ViewGroup.LayoutParams source) : base (source)
			{
				if (source is LayoutParams f)
					Gravity = f.Gravity;
			}

			/// <summary>-1 (unset) places the child top left.</summary>
			public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams () => new LayoutParams (LayoutParams.MatchParent, LayoutParams.MatchParent);
		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p) => new LayoutParams (p);

		public bool MeasureAllChildren { get; set; }

		/// <summary>As big as the biggest child (margins and padding included); MatchParent children are then measured again to the result.</summary>
		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int maxW = 0, maxH = 0;
			var matchChildren = new List<View> ();
			bool exact = MeasureSpec.GetMode (widthMeasureSpec) == MeasureSpecMode.Exactly && MeasureSpec.GetMode (heightMeasureSpec) == MeasureSpecMode.Exactly;
			for (int i = 0; i < ChildCount; i++) {
				var child = GetChildAt (i);
				if (child.Visibility == ViewStates.Gone && !MeasureAllChildren)
					continue;
				MeasureChildWithMargins (child, widthMeasureSpec, 0, heightMeasureSpec, 0);
				var m = (MarginLayoutParams)child.LayoutParameters;
				maxW = Math.Max (maxW, child.MeasuredWidth + m.LeftMargin + m.RightMargin);
				maxH = Math.Max (maxH, child.MeasuredHeight + m.TopMargin + m.BottomMargin);
				if (!exact && (m.Width == LayoutParams.MatchParent || m.Height == LayoutParams.MatchParent))
					matchChildren.Add (child);
			}
			maxW = Math.Max (maxW + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
			maxH = Math.Max (maxH + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
			SetMeasuredDimension (ResolveSize (maxW, widthMeasureSpec), ResolveSize (maxH, heightMeasureSpec));
			if (matchChildren.Count > 1 || (matchChildren.Count == 1 && !exact)) {
				foreach (var child in matchChildren) {
					var m = (MarginLayoutParams)child.LayoutParameters;
					int ws = m.Width == LayoutParams.MatchParent
						? MeasureSpec.MakeMeasureSpec (Math.Max (0, MeasuredWidth - PaddingLeft - PaddingRight - m.LeftMargin - m.RightMargin), MeasureSpecMode.Exactly)
						: GetChildMeasureSpec (widthMeasureSpec, PaddingLeft + PaddingRight + m.LeftMargin + m.RightMargin, m.Width);
					int hs = m.Height == LayoutParams.MatchParent
						? MeasureSpec.MakeMeasureSpec (Math.Max (0, MeasuredHeight - PaddingTop - PaddingBottom - m.TopMargin - m.BottomMargin), MeasureSpecMode.Exactly)
						: GetChildMeasureSpec (heightMeasureSpec, PaddingTop + PaddingBottom + m.TopMargin + m.BottomMargin, m.Height);
					child.Measure (ws, hs);
				}
			}
		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			int pl = PaddingLeft, pt = PaddingTop, pr = right - left - PaddingRight, pb = bottom - top - PaddingBottom;
			for (int i = 0; i < ChildCount; i++) {
				var child = GetChildAt (i);
				if (child.Visibility == ViewStates.Gone)
					continue;
				var lp = child.LayoutParameters as LayoutParams;
				var m = (MarginLayoutParams)child.LayoutParameters;
				var gravity = lp == null || (int)lp.Gravity == -1 ? GravityFlags.Top | GravityFlags.Left : lp.Gravity;
				int w = child.MeasuredWidth, h = child.MeasuredHeight;
				int l = GravityMath.Horizontal (gravity, pl, pr, w, m.LeftMargin, m.RightMargin);
				int t = GravityMath.Vertical (gravity, pt, pb, h, m.TopMargin, m.BottomMargin);
				child.Layout (l, t, l + w, t + h);
			}
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public LinearLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }
		protected LinearLayout (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, float weight) : base (width, height) { Weight = weight; }
			public LayoutParams (ViewGroup.LayoutParams source) : base (source)
			{
				if (source is LayoutParams l) {
					Weight = l.Weight;
					Gravity = l.Gravity;
				}
			}

			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
		}

		Orientation _Orientation = Orientation.Horizontal;
		GravityFlags _Gravity = GravityFlags.Top | GravityFlags.Left;

		public Orientation Orientation { get => _Orientation; set { _Orientation = value; RequestLayout (); } }

		public void SetGravity (GravityFlags gravity) { _Gravity = gravity; RequestLayout (); }
		public void SetHorizontalGravity (GravityFlags horizontalGravity) => SetGravity ((GravityFlags)(((int)_Gravity & ~7) | ((int)horizontalGravity & 7)));
		public void SetVerticalGravity (GravityFlags verticalGravity) => SetGravity ((GravityFlags)(((int)_Gravity & ~112) | ((int)verticalGravity & 112)));

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams ()
			=> _Orientation == Orientation.Horizontal
				? new LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent)
				: new LayoutParams (LayoutParams.MatchParent, LayoutParams.WrapContent);

		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p) => new LayoutParams (p);

		int _TotalLength;

		/// <summary>
		/// Children are measured one after another along the orientation (once a weighted child is met, as if
		/// no space were used, as Android does); the space left over (or missing) is then shared among
		/// weighted children by weight, each measured again exactly.
		/// </summary>
		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			bool vertical = _Orientation == Orientation.Vertical;
			int majorSpec = vertical ? heightMeasureSpec : widthMeasureSpec;
			int minorSpec = vertical ? widthMeasureSpec : heightMeasureSpec;
			int majorPadding = vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight;
			int minorPadding = vertical ? PaddingLeft + PaddingRight : PaddingTop + PaddingBottom;
			bool majorExact = MeasureSpec.GetMode (majorSpec) == MeasureSpecMode.Exactly;
			var children = Enumerable.Range (0, ChildCount).Select (GetChildAt).Where (c => c.Visibility != ViewStates.Gone).ToList ();

			int total = 0, maxMinor = 0;
			float weightSum = 0;
			var skipped = new HashSet<View> ();
			foreach (var child in children) {
				var lp = (LayoutParams)child.LayoutParameters;
				int majorMargins = vertical ? lp.TopMargin + lp.BottomMargin : lp.LeftMargin + lp.RightMargin;
				int minorMargins = vertical ? lp.LeftMargin + lp.RightMargin : lp.TopMargin + lp.BottomMargin;
				int majorWanted = vertical ? lp.Height : lp.Width;
				int minorWanted = vertical ? lp.Width : lp.Height;
				weightSum += lp.Weight;
				if (majorExact && majorWanted == 0 && lp.Weight > 0) {
					skipped.Add (child);
					total += majorMargins;
				} else {
					int childMajorSpec = GetChildMeasureSpec (majorSpec, majorPadding + majorMargins + (weightSum == 0 ? total : 0), majorWanted == 0 && lp.Weight > 0 ? LayoutParams.WrapContent : majorWanted);
					int childMinorSpec = GetChildMeasureSpec (minorSpec, minorPadding + minorMargins, minorWanted);
					if (vertical) child.Measure (childMinorSpec, childMajorSpec); else child.Measure (childMajorSpec, childMinorSpec);
					total += (vertical ? child.MeasuredHeight : child.MeasuredWidth) + majorMargins;
				}
				maxMinor = Math.Max (maxMinor, (vertical ? child.MeasuredWidth : child.MeasuredHeight) + minorMargins);
			}
			total += majorPadding;
			int majorSize = ResolveSize (Math.Max (total, vertical ? SuggestedMinimumHeight : SuggestedMinimumWidth), majorSpec);
			int delta = majorSize - total;
			if (weightSum > 0 && (delta != 0 || skipped.Count > 0)) {
				float remainingWeight = weightSum;
				total = majorPadding;
				maxMinor = 0;
				foreach (var child in children) {
					var lp = (LayoutParams)child.LayoutParameters;
					int majorMargins = vertical ? lp.TopMargin + lp.BottomMargin : lp.LeftMargin + lp.RightMargin;
					int minorMargins = vertical ? lp.LeftMargin + lp.RightMargin : lp.TopMargin + lp.BottomMargin;
					int minorWanted = vertical ? lp.Width : lp.Height;
					if (lp.Weight > 0) {
						int share = (int)(lp.Weight * delta / remainingWeight);
						remainingWeight -= lp.Weight;
						delta -= share;
						int current = skipped.Contains (child) ? 0 : (vertical ? child.MeasuredHeight : child.MeasuredWidth);
						int size = Math.Max (0, current + share);
						int childMajorSpec = MeasureSpec.MakeMeasureSpec (size, MeasureSpecMode.Exactly);
						int childMinorSpec = GetChildMeasureSpec (minorSpec, minorPadding + minorMargins, minorWanted);
						if (vertical) child.Measure (childMinorSpec, childMajorSpec); else child.Measure (childMajorSpec, childMinorSpec);
					}
					total += (vertical ? child.MeasuredHeight : child.MeasuredWidth) + majorMargins;
					maxMinor = Math.Max (maxMinor, (vertical ? child.MeasuredWidth : child.MeasuredHeight) + minorMargins);
				}
			}
			_TotalLength = total;
			int minorSize = ResolveSize (Math.Max (maxMinor + minorPadding, vertical ? SuggestedMinimumWidth : SuggestedMinimumHeight), minorSpec);
			if (vertical) SetMeasuredDimension (minorSize, majorSize); else SetMeasuredDimension (majorSize, minorSize);

			if (MeasureSpec.GetMode (minorSpec) != MeasureSpecMode.Exactly) {
				foreach (var child in children) {
					var lp = (LayoutParams)child.LayoutParameters;
					if ((vertical ? lp.Width : lp.Height) != LayoutParams.MatchParent)
						continue;
					int minorMargins = vertical ? lp.LeftMargin + lp.RightMargin : lp.TopMargin + lp.BottomMargin;
					int exactMinor = MeasureSpec.MakeMeasureSpec (Math.Max (0, minorSize - minorPadding - minorMargins), MeasureSpecMode.Exactly);
					int exactMajor = MeasureSpec.MakeMeasureSpec (vertical ? child.MeasuredHeight : child.MeasuredWidth, MeasureSpecMode.Exactly);
					if (vertical) child.Measure (exactMinor, exactMajor); else child.Measure (exactMajor, exactMinor);
				}
			}
		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			bool vertical = _Orientation == Orientation.Vertical;
			int width = right - left, height = bottom - top;
			int pos;
			if (vertical)
				pos = GravityMath.Vertical (_Gravity, PaddingTop, height - PaddingBottom, _TotalLength - PaddingTop - PaddingBottom, 0, 0);
			else
				pos = GravityMath.Horizontal (_Gravity, PaddingLeft, width - PaddingRight, _TotalLength - PaddingLeft - PaddingRight, 0, 0);
			for (int i = 0; i < ChildCount; i++) {
				var child = GetChildAt (i);
				if (child.Visibility == ViewStates.Gone)
					continue;
				var lp = (LayoutParams)child.LayoutParameters;
				var gravity = (int)lp.Gravity == -1 ? _Gravity : lp.Gravity;
				int w = child.MeasuredWidth, h = child.MeasuredHeight;
				if (vertical) {
					int l = GravityMath.Horizontal (gravity, PaddingLeft, width - PaddingRight, w, lp.LeftMargin, lp.RightMargin);
					pos += lp.TopMargin;
					child.Layout (l, pos, l + w, pos + h);
					pos += h + lp.BottomMargin;
				} else {
					int t = GravityMath.Vertical (gravity, PaddingTop, height - PaddingBottom, h, lp.TopMargin, lp.BottomMargin);
					pos += lp.LeftMargin;
					child.Layout (pos, t, pos + w, t + h);
					pos += w + lp.RightMargin;
				}
			}
		}
	}

	/// <summary>Places children at their margins only: the layout rules are not stood in for.</summary>
	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (ViewGroup.LayoutParams source) : base (source) { }
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams () => new LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent);
		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p) => new LayoutParams (p);

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int maxW = 0, maxH = 0;
			for (int i = 0; i < ChildCount; i++) {
				var child = GetChildAt (i);
				MeasureChildWithMargins (child, widthMeasureSpec, 0, heightMeasureSpec, 0);
				var m = (MarginLayoutParams)child.LayoutParameters;
				maxW = Math.Max (maxW, m.LeftMargin + child.MeasuredWidth + m.RightMargin);
				maxH = Math.Max (maxH, m.TopMargin + child.MeasuredHeight + m.BottomMargin);
			}
			SetMeasuredDimension (ResolveSize (maxW + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize (maxH + PaddingTop + PaddingBottom, heightMeasureSpec));
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			for (int i = 0; i < ChildCount; i++) {
				var child = GetChildAt (i);
				var m = (MarginLayoutParams)child.LayoutParameters;
				int x = PaddingLeft + m.LeftMargin, y = PaddingTop + m.TopMargin;
				child.Layout (x, y, x + child.MeasuredWidth, y + child.MeasuredHeight);
			}
		}
	}

	/// <summary>One child, measured unbounded in height; ScrollY is kept within the child's height less the view's.</summary>
	public class ScrollView : FrameLayout
	{
		public ScrollView (Context context) : base (context) { VerticalScrollBarEnabled = true; }
		public ScrollView (Context context, IAttributeSet attrs) : base (context, attrs) { VerticalScrollBarEnabled = true; }
		public ScrollView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { VerticalScrollBarEnabled = true; }
		protected ScrollView (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool FillViewport { get; set; }
		public bool SmoothScrollingEnabled { get; set; } = true;

		public override void AddView (View child, int index, ViewGroup.LayoutParams @params)
		{
			if (ChildCount > 0)
				throw new InvalidOperationException ("ScrollView can host only one direct child");
			base.AddView (child, index, @params);
		}

		protected override void MeasureChildWithMargins (View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
		{
			var lp = (MarginLayoutParams)child.LayoutParameters;
			int ws = GetChildMeasureSpec (parentWidthMeasureSpec, PaddingLeft + PaddingRight + lp.LeftMargin + lp.RightMargin + widthUsed, lp.Width);
			child.Measure (ws, MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified));
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure (widthMeasureSpec, heightMeasureSpec);
			if (FillViewport && ChildCount > 0 && MeasureSpec.GetMode (heightMeasureSpec) != MeasureSpecMode.Unspecified) {
				var child = GetChildAt (0);
				int height = MeasuredHeight - PaddingTop - PaddingBottom;
				if (child.MeasuredHeight < height)
					child.Measure (MeasureSpec.MakeMeasureSpec (child.MeasuredWidth, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec (height, MeasureSpecMode.Exactly));
			}
		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout (changed, left, top, right, bottom);
			ScrollTo (ScrollX, ScrollY);
		}

		int ScrollRange => ChildCount == 0 ? 0 : Math.Max (0, GetChildAt (0).Height - (Height - PaddingTop - PaddingBottom));

		public override void ScrollTo (int x, int y)
		{
			if (ChildCount > 0)
				base.ScrollTo (0, Math.Max (0, Math.Min (y, ScrollRange)));
		}

		/// <summary>
		/// This jumps to the clamped position at once. Android's SmoothScrollTo animates with a
		/// scroller, and SmoothScrollingEnabled does not change this here.
		/// </summary>
		public void SmoothScrollTo (int x, int y) => ScrollTo (x, y);
		public void SmoothScrollBy (int dx, int dy) => ScrollTo (ScrollX + dx, ScrollY + dy);

		protected override int ComputeVerticalScrollRange () => ChildCount == 0 ? Height - PaddingTop - PaddingBottom : Math.Max (GetChildAt (0).Bottom, Height);
		protected override int ComputeVerticalScrollOffset () => Math.Max (0, base.ComputeVerticalScrollOffset ());

		/// <summary>How far to scroll so the rectangle (in the child's coordinates) is on screen.</summary>
		protected int ComputeScrollDeltaToGetChildRectOnScreen (Rect rect)
		{
			if (ChildCount == 0)
				return 0;
			int height = Height;
			int screenTop = ScrollY, screenBottom = screenTop + height;
			int delta = 0;
			if (rect.Bottom > screenBottom && rect.Top > screenTop) {
				delta = rect.Height () > height ? rect.Top - screenTop : rect.Bottom - screenBottom;
				delta = Math.Min (delta, GetChildAt (0).Bottom - screenBottom);
			} else if (rect.Top < screenTop && rect.Bottom < screenBottom) {
				delta = rect.Height () > height ? -(screenBottom - rect.Bottom) : -(screenTop - rect.Top);
				delta = Math.Max (delta, -ScrollY);
			}
			return delta;
		}

		readonly TouchDrag _Drag = new TouchDrag ();

		/// <summary>A finger moving more than the touch slop (8 px) scrolls instead of going to the child.</summary>
		public override bool OnInterceptTouchEvent (MotionEvent ev) => _Drag.Follow (ev, ev.GetY ());

		/// <summary>
		/// This only follows the finger one move at a time, with no velocity tracking. Lifting the
		/// finger stops the scroll at once, where Android would start a fling.
		/// </summary>
		public override bool OnTouchEvent (MotionEvent ev)
		{
			switch (ev.ActionMasked) {
			case MotionEventActions.Down:
				_Drag.Last = ev.GetY ();
				return true;
			case MotionEventActions.Move:
				ScrollBy (0, (int)(_Drag.Last - ev.GetY ()));
				_Drag.Last = ev.GetY ();
				return true;
			default:
				_Drag.Dragging = false;
				return true;
			}
		}
	}

	/// <summary>One child, measured unbounded in width; ScrollX is kept within the child's width less the view's.</summary>
	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView (Context context) : base (context) { HorizontalScrollBarEnabled = true; }
		public HorizontalScrollView (Context context, IAttributeSet attrs) : base (context, attrs) { HorizontalScrollBarEnabled = true; }
		public HorizontalScrollView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { HorizontalScrollBarEnabled = true; }
		protected HorizontalScrollView (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool FillViewport { get; set; }

		public override void AddView (View child, int index, ViewGroup.LayoutParams @params)
		{
			if (ChildCount > 0)
				throw new InvalidOperationException ("HorizontalScrollView can host only one direct child");
			base.AddView (child, index, @params);
		}

		protected override void MeasureChildWithMargins (View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
		{
			var lp = (MarginLayoutParams)child.LayoutParameters;
			int hs = GetChildMeasureSpec (parentHeightMeasureSpec, PaddingTop + PaddingBottom + lp.TopMargin + lp.BottomMargin + heightUsed, lp.Height);
			child.Measure (MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified), hs);
		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout (changed, left, top, right, bottom);
			ScrollTo (ScrollX, ScrollY);
		}

		int ScrollRange => ChildCount == 0 ? 0 : Math.Max (0, GetChildAt (0).Width - (Width - PaddingLeft - PaddingRight));

		public override void ScrollTo (int x, int y)
		{
			if (ChildCount > 0)
				base.ScrollTo (Math.Max (0, Math.Min (x, ScrollRange)), 0);
		}

		public void SmoothScrollTo (int x, int y) => ScrollTo (x, y);
		public void SmoothScrollBy (int dx, int dy) => ScrollTo (ScrollX + dx, ScrollY + dy);

		protected override int ComputeHorizontalScrollRange () => ChildCount == 0 ? Width - PaddingLeft - PaddingRight : Math.Max (GetChildAt (0).Right, Width);
		protected override int ComputeHorizontalScrollOffset () => Math.Max (0, base.ComputeHorizontalScrollOffset ());

		protected int ComputeScrollDeltaToGetChildRectOnScreen (Rect rect)
		{
			if (ChildCount == 0)
				return 0;
			int width = Width;
			int screenLeft = ScrollX, screenRight = screenLeft + width;
			int delta = 0;
			if (rect.Right > screenRight && rect.Left > screenLeft) {
				delta = rect.Width () > width ? rect.Left - screenLeft : rect.Right - screenRight;
				delta = Math.Min (delta, GetChildAt (0).Right - screenRight);
			} else if (rect.Left < screenLeft && rect.Right < screenRight) {
				delta = rect.Width () > width ? -(screenRight - rect.Right) : -(screenLeft - rect.Left);
				delta = Math.Max (delta, -ScrollX);
			}
			return delta;
		}

		readonly TouchDrag _Drag = new TouchDrag ();

		public override bool OnInterceptTouchEvent (MotionEvent ev) => _Drag.Follow (ev, ev.GetX ());

		public override bool OnTouchEvent (MotionEvent ev)
		{
			switch (ev.ActionMasked) {
			case MotionEventActions.Down:
				_Drag.Last = ev.GetX ();
				return true;
			case MotionEventActions.Move:
				ScrollBy ((int)(_Drag.Last - ev.GetX ()), 0);
				_Drag.Last = ev.GetX ();
				return true;
			default:
				_Drag.Dragging = false;
				return true;
			}
		}
	}

	/// <summary>A finger along one axis of a scrolling view: a drag once it has moved more than the touch slop (8 px) from where it went down.</summary>
	class TouchDrag
	{
		public float Last;
		public bool Dragging;

		/// <summary>Follows the finger's position on the axis; answers whether it drags.</summary>
		public bool Follow (MotionEvent ev, float position)
		{
			// The slop is a fixed 8 pixels at every screen density. Android takes the touch slop
			// from ViewConfiguration, which scales it by density.
			switch (ev.ActionMasked) {
			case MotionEventActions.Down:
				Last = position;
				Dragging = false;
				break;
			case MotionEventActions.Move:
				if (Math.Abs (position - Last) > 8)
					Dragging = true;
				break;
			}
			return Dragging;
		}
	}

	/// <summary>Text drawn with Paint's metrics at the text size, wrapped to the width it gets, placed by Gravity.</summary>
	public class TextView : View
	{
		public TextView (Context context) : base (context)
		{
			TextSize = TypedValue.ApplyDimension (ComplexUnitType.Sp, 14, context?.Resources?.DisplayMetrics ?? new DisplayMetrics ());
		}

		public TextView (Context context, IAttributeSet attrs) : this (context) { }
		public TextView (Context context, IAttributeSet attrs, int defStyle) : this (context) { }
		protected TextView (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public interface IOnEditorActionListener
		{
			bool OnEditorAction (TextView v, ImeAction actionId, KeyEvent e);
		}

		string _Text = string.Empty;
		float _TextSize;

		public string Text {
			get => _Text;
			set {
				_Text = value ?? string.Empty;
				RequestLayout ();
				Invalidate ();
			}
		}

		public string Hint { get; set; }
		public Color CurrentTextColor { get; private set; } = Color.Black;
		public Typeface Typeface { get; private set; } = Typeface.Default;
		public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Left;
		public InputTypes InputType { get; set; }
		public bool IsCursorVisible { get; private set; } = true;

		public float TextSize {
			get => _TextSize;
			set { _TextSize = value; RequestLayout (); Invalidate (); }
		}

		public void SetTextSize (ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension (unit, size, Context.Resources.DisplayMetrics);
		public void SetTextColor (Color color) { CurrentTextColor = color; Invalidate (); }
		public void SetTypeface (Typeface tf) { Typeface = tf; RequestLayout (); }
		public void SetRawInputType (InputTypes type) => InputType = type;
		public void SetCursorVisible (bool visible) => IsCursorVisible = visible;

		IOnEditorActionListener _EditorActionListener;
		public void SetOnEditorActionListener (IOnEditorActionListener l) => _EditorActionListener = l;

		/// <summary>What the keyboard's action key does: the listener decides first; else Done hides the keyboard.</summary>
		public virtual void OnEditorAction (ImeAction actionCode)
		{
			if (_EditorActionListener != null && _EditorActionListener.OnEditorAction (this, actionCode, null))
				return;
			if (actionCode == ImeAction.Done)
				((InputMethodManager)Context.GetSystemService (Context.InputMethodService)).HideSoftInputFromWindow (WindowToken, HideSoftInputFlags.None);
		}

		protected TextPaint CreatePaint ()
		{
			var paint = new TextPaint { TextSize = _TextSize, Color = CurrentTextColor };
			paint.SetTypeface (Typeface);
			return paint;
		}

		string Shown => _Text.Length > 0 ? _Text : (Hint ?? string.Empty);

		StaticLayout MakeLayout (int width) => new StaticLayout (Shown, CreatePaint (), Math.Max (1, width), Android.Text.Layout.Alignment.AlignNormal, 1, 0, true);

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			var paint = CreatePaint ();
			int desired = (int)Math.Ceiling (paint.MeasureText (Shown)) + PaddingLeft + PaddingRight;
			int width = ResolveSize (Math.Max (desired, SuggestedMinimumWidth), widthMeasureSpec);
			var layout = MakeLayout (width - PaddingLeft - PaddingRight);
			int height = ResolveSize (Math.Max (layout.Height + PaddingTop + PaddingBottom, SuggestedMinimumHeight), heightMeasureSpec);
			SetMeasuredDimension (width, height);
		}

		protected override void OnDraw (Canvas canvas)
		{
			var layout = MakeLayout (Width - PaddingLeft - PaddingRight);
			var paint = layout.Paint;
			if (_Text.Length == 0)
				paint.Color = Color.Gray;
			int top = GravityMath.Vertical (Gravity, PaddingTop, Height - PaddingBottom, layout.Height, 0, 0);
			for (int i = 0; i < layout.LineCount; i++) {
				var line = layout.GetLineText (i);
				int w = (int)Math.Ceiling (paint.MeasureText (line));
				int left = GravityMath.Horizontal (Gravity, PaddingLeft, Width - PaddingRight, w, 0, 0);
				canvas.DrawText (line, left, top + layout.GetLineBounds (i, null), paint);
			}
		}
	}

	public class EditText : TextView
	{
		/// <summary>
		/// As Android's default edit-text background does (its side insets of 4 dp in the Material theme), an editor
		/// keeps padding at its sides, so an empty one still has a width to tap.
		/// </summary>
		public EditText (Context context) : base (context)
		{
			Focusable = true; FocusableInTouchMode = true; Clickable = true;
			int side = (int)Math.Ceiling (4 * (context?.Resources?.DisplayMetrics.Density ?? 1f));
			SetPadding (side, 0, side, 0);
		}
		public EditText (Context context, IAttributeSet attrs) : this (context) { }
		public EditText (Context context, IAttributeSet attrs, int defStyle) : this (context) { }
		protected EditText (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public override IInputConnection OnCreateInputConnection (EditorInfo outAttrs) => new EditTextConnection (this);

		/// <summary>A tap that leaves the editor focused brings up the soft keyboard for it, as TextView does.</summary>
		public override bool OnTouchEvent (MotionEvent e)
		{
			var handled = base.OnTouchEvent (e);
			if (e.ActionMasked == MotionEventActions.Up && IsFocused)
				((InputMethodManager)Context.GetSystemService (Context.InputMethodService)).ShowSoftInput (this, ShowFlags.Implicit);
			return handled;
		}

		/// <summary>Typing goes into the text; the action key is the editor action.</summary>
		sealed class EditTextConnection : BaseInputConnection
		{
			readonly EditText _Owner;
			public EditTextConnection (EditText owner) : base (owner, true) { _Owner = owner; }

			/// <summary>
			/// Committed text is always added at the end of the text, whatever newCursorPosition
			/// says. Android's BaseInputConnection replaces the composing text or selection and
			/// moves the cursor.
			/// </summary>
			public override bool CommitText (Java.Lang.ICharSequence text, int newCursorPosition)
			{
				_Owner.Text += text.ToString ();
				return true;
			}

			/// <summary>
			/// Deletion always cuts beforeLength characters from the end of the text and ignores
			/// afterLength. Android deletes around the current selection. A count larger than the
			/// text just empties it here, for example 10 on "abc" gives "".
			/// </summary>
			public override bool DeleteSurroundingText (int beforeLength, int afterLength)
			{
				var t = _Owner.Text;
				_Owner.Text = t.Substring (0, Math.Max (0, t.Length - beforeLength));
				return true;
			}

			public override bool PerformEditorAction (ImeAction actionCode)
			{
				_Owner.OnEditorAction (actionCode);
				return true;
			}
		}
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context) { Clickable = true; Gravity = GravityFlags.Center; }
		protected Button (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public abstract class CompoundButton : Button
	{
		protected CompoundButton (Context context) : base (context) { Gravity = GravityFlags.CenterVertical | GravityFlags.Left; }

		bool _Checked;

		public bool Checked {
			get => _Checked;
			// Only the drawable state is refreshed. No checked-change listener is told of the new
			// value, unlike Android's CompoundButton, which calls its OnCheckedChangeListener.
			set {
				if (_Checked == value)
					return;
				_Checked = value;
				RefreshDrawableState ();
			}
		}

		public void Toggle () => Checked = !Checked;

		/// <summary>A tap toggles, then the click listeners run.</summary>
		public override bool OnTouchEvent (MotionEvent e)
		{
			// The toggle happens in the touch handler, before the base handles the touch. Android
			// toggles inside PerformClick, so a click made from code toggles there.
			if (e.ActionMasked == MotionEventActions.Up && Pressed)
				Toggle ();
			return base.OnTouchEvent (e);
		}

		protected override int [] DrawableState ()
			=> _Checked ? base.DrawableState ().Concat (new [] { Android.Resource.Attribute.StateChecked }).ToArray () : base.DrawableState ();
	}

	/// <summary>A box (a square one text line high, with a check mark when checked) before the text.</summary>
	public class CheckBox : CompoundButton
	{
		public CheckBox (Context context) : base (context) { }
		public CheckBox (Context context, IAttributeSet attrs) : this (context) { }
		public CheckBox (Context context, IAttributeSet attrs, int defStyle) : this (context) { }

		int BoxSize => (int)Math.Ceiling (TextSize * 1.2f);

		public override void SetPadding (int left, int top, int right, int bottom) => base.SetPadding (left, top, right, bottom);

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure (widthMeasureSpec, heightMeasureSpec);
			int w = ResolveSize (MeasuredWidth + BoxSize, widthMeasureSpec);
			int h = ResolveSize (Math.Max (MeasuredHeight, BoxSize), heightMeasureSpec);
			SetMeasuredDimension (w, h);
		}

		protected override void OnDraw (Canvas canvas)
		{
			int top = (Height - BoxSize) / 2;
			var paint = new Paint { Color = CurrentTextColor, StrokeWidth = 2 };
			paint.SetStyle (Paint.Style.Stroke);
			canvas.DrawRect (0, top, BoxSize, top + BoxSize, paint);
			if (Checked) {
				canvas.DrawLine (BoxSize * 0.2f, top + BoxSize * 0.5f, BoxSize * 0.45f, top + BoxSize * 0.8f, paint);
				canvas.DrawLine (BoxSize * 0.45f, top + BoxSize * 0.8f, BoxSize * 0.85f, top + BoxSize * 0.2f, paint);
			}
			canvas.Save ();
			canvas.Translate (BoxSize, 0);
			base.OnDraw (canvas);
			canvas.Restore ();
		}
	}

	/// <summary>Shows a drawable (from the resource table, or an icon placeholder for an id the table lacks).</summary>
	public class ImageView : View
	{
		public ImageView (Context context) : base (context) { }

		public int ResourceId { get; private set; }
		public Drawable Drawable { get; private set; }

		int IconSize => (int)Math.Ceiling (24 * (Context?.Resources?.DisplayMetrics.Density ?? 1f));

		public void SetImageResource (int resId)
		{
			ResourceId = resId;
			var resources = Context.Resources;
			Drawable = resources.HasDrawable (resId) ? resources.GetDrawable (resId) : null;
			RequestLayout ();
			Invalidate ();
		}

		public void SetImageDrawable (Drawable drawable)
		{
			ResourceId = 0;
			Drawable = drawable;
			RequestLayout ();
			Invalidate ();
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int w = Drawable != null && Drawable.IntrinsicWidth > 0 ? Drawable.IntrinsicWidth : (ResourceId != 0 ? IconSize : 0);
			int h = Drawable != null && Drawable.IntrinsicHeight > 0 ? Drawable.IntrinsicHeight : (ResourceId != 0 ? IconSize : 0);
			SetMeasuredDimension (ResolveSize (w + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize (h + PaddingTop + PaddingBottom, heightMeasureSpec));
		}

		protected override void OnDraw (Canvas canvas)
		{
			if (Drawable != null) {
				Drawable.SetBounds (PaddingLeft, PaddingTop, Width - PaddingRight, Height - PaddingBottom);
				Drawable.Draw (canvas);
			} else if (ResourceId != 0) {
				canvas.Record (DrawKind.Bitmap, null, PaddingLeft, PaddingTop, Width - PaddingRight, Height - PaddingBottom, null);
			}
		}
	}

	/// <summary>
	/// The spinner date picker: month, day and year columns ("MMM", "d", "yyyy"), each drawing the value
	/// before the current one above it and the one after below it. A tap on the value above or below (or a
	/// drag on the column) moves that column by one, carrying into the others as Android's spinners do
	/// (December and one month on is January of the next year), and tells the listener. Months count from 0.
	/// </summary>
	public class DatePicker : FrameLayout
	{
		public DatePicker (Context context) : base (context) { }
		public DatePicker (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public DatePicker (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }
		protected DatePicker (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public interface IOnDateChangedListener
		{
			void OnDateChanged (DatePicker view, int year, int monthOfYear, int dayOfMonth);
		}

		static readonly DateTime MinDate = new DateTime (1900, 1, 1), MaxDate = new DateTime (2100, 12, 31);

		IOnDateChangedListener _Listener;
		public int Year { get; private set; } = 1970;
		public int Month { get; private set; }
		public int DayOfMonth { get; private set; } = 1;
		public bool CalendarViewShown { get; set; } = true;
		public bool SpinnersShown { get; set; } = true;

		/// <summary>
		/// The date is stored as given, with no clamping to the 1900 to 2100 range and no check
		/// that the day exists in the month. Android's DatePicker clamps the date to its minimum
		/// and maximum. An invalid day makes later drawing fail here when Date builds a DateTime.
		/// </summary>
		public void Init (int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
		{
			Year = year; Month = monthOfYear; DayOfMonth = dayOfMonth;
			_Listener = onDateChangedListener;
			RequestLayout ();
			Invalidate ();
		}

		/// <summary>Sets the date; the listener hears of it only when it changed.</summary>
		public void UpdateDate (int year, int month, int dayOfMonth)
		{
			if (year == Year && month == Month && dayOfMonth == DayOfMonth)
				return;
			Year = year; Month = month; DayOfMonth = dayOfMonth;
			Invalidate ();
			_Listener?.OnDateChanged (this, year, month, dayOfMonth);
		}

		DateTime Date => new DateTime (Year, Month + 1, DayOfMonth);

		/// <summary>The date with one column (0 month, 1 day, 2 year) moved by steps, within 1900-2100.</summary>
		DateTime Moved (int column, int steps)
		{
			var date = Date;
			try {
				date = column == 0 ? date.AddMonths (steps) : column == 1 ? date.AddDays (steps) : date.AddYears (steps);
			} catch (ArgumentOutOfRangeException) {
			}
			return date < MinDate ? MinDate : date > MaxDate ? MaxDate : date;
		}

		/// <summary>What a column shows for a date: the day column wraps within its month, as the spinner does.</summary>
		static string ColumnText (int column, DateTime date)
			=> column == 0 ? date.ToString ("MMM", CultureInfo.InvariantCulture) : column == 1 ? date.Day.ToString (CultureInfo.InvariantCulture) : date.Year.ToString (CultureInfo.InvariantCulture);

		string [] ColumnTexts (int column)
		{
			var date = Date;
			if (column != 1)
				return new [] { ColumnText (column, Moved (column, -1)), ColumnText (column, date), ColumnText (column, Moved (column, 1)) };
			int days = DateTime.DaysInMonth (Year, Month + 1);
			return new [] { (DayOfMonth == 1 ? days : DayOfMonth - 1).ToString (CultureInfo.InvariantCulture), ColumnText (1, date), (DayOfMonth == days ? 1 : DayOfMonth + 1).ToString (CultureInfo.InvariantCulture) };
		}

		Paint TextPaint => new Paint { TextSize = TypedValue.ApplyDimension (ComplexUnitType.Sp, 18, Context.Resources.DisplayMetrics) };

		int ColumnWidth => (int)Math.Ceiling (TextPaint.MeasureText ("0000") + 32 * Context.Resources.DisplayMetrics.Density);

		int RowHeight {
			get {
				var metrics = TextPaint.GetFontMetricsInt ();
				return (metrics.Descent - metrics.Ascent) * 3 / 2;
			}
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension (ResolveSize (ColumnWidth * 3 + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize (RowHeight * 3 + PaddingTop + PaddingBottom, heightMeasureSpec));
		}

		protected override void OnDraw (Canvas canvas)
		{
			var paint = TextPaint;
			int left = (Width - ColumnWidth * 3) / 2, top = (Height - RowHeight * 3) / 2;
			for (int column = 0; column < 3; column++) {
				var texts = ColumnTexts (column);
				for (int row = 0; row < 3; row++) {
					paint.Color = row == 1 ? Color.Black : Color.Gray;
					float x = left + column * ColumnWidth + (ColumnWidth - paint.MeasureText (texts [row])) / 2;
					float y = top + row * RowHeight + RowHeight / 2f - (paint.Ascent () + paint.Descent ()) / 2;
					canvas.DrawText (texts [row], x, y, paint);
				}
			}
		}

		int _DownColumn = -1;
		float _DownY;
		bool _Dragged;

		/// <summary>A tap on the row above or below the current value, or a drag on the column (up: the next value), moves the column by one.</summary>
		public override bool OnTouchEvent (MotionEvent e)
		{
			int left = (Width - ColumnWidth * 3) / 2, top = (Height - RowHeight * 3) / 2;
			switch (e.ActionMasked) {
			case MotionEventActions.Down:
				_DownColumn = (int)Math.Floor ((e.GetX () - left) / ColumnWidth);
				if (_DownColumn < 0 || _DownColumn > 2)
					_DownColumn = -1;
				_DownY = e.GetY ();
				_Dragged = false;
				return _DownColumn >= 0;
			case MotionEventActions.Move:
				if (_DownColumn >= 0 && !_Dragged && Math.Abs (e.GetY () - _DownY) > 8) {
					_Dragged = true;
					Step (_DownColumn, e.GetY () < _DownY ? 1 : -1);
				}
				return true;
			case MotionEventActions.Up:
				if (_DownColumn >= 0 && !_Dragged) {
					int row = (int)Math.Floor ((e.GetY () - top) / RowHeight);
					if (row == 0 || row == 2)
						Step (_DownColumn, row - 1);
				}
				_DownColumn = -1;
				return true;
			default:
				_DownColumn = -1;
				return true;
			}
		}

		void Step (int column, int steps)
		{
			var date = Moved (column, steps);
			UpdateDate (date.Year, date.Month - 1, date.Day);
		}
	}

	public class PopupMenu : Java.Lang.Object
	{
		/// <summary>
		/// The anchor is only stored. Show never uses it to place the menu.
		/// </summary>
		public PopupMenu (Context context, View anchor) { Context = context; Anchor = anchor; }
		public Context Context { get; }
		public View Anchor { get; }
		public IMenu Menu { get; } = MenuFactory.Create ();
		public bool IsShowing => _Window != null;

		public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
		public event EventHandler<DismissEventArgs> DismissEvent;

		/// <summary>The menu's window (a dialog window above the activity): one button per item; a tap on one closes the menu, then clicks the item.</summary>
		Android.App.AlertDialog _Window;

		/// <summary>
		/// The items become buttons of a dialog window, rather than a drop-down placed next to the
		/// anchor as Android shows it. A second call while the menu is showing does nothing.
		/// </summary>
		public void Show ()
		{
			if (_Window != null)
				return;
			var items = Enumerable.Range (0, Menu.Size ()).Select (Menu.GetItem).ToList ();
			// Each button first dismisses the menu, so DismissEvent fires before MenuItemClick.
			// The event arguments always report the click as handled.
			_Window = new Android.App.AlertDialog (Context, items.Select (item => (item.TitleFormatted, (Action)(() => {
				Dismiss ();
				MenuItemClick?.Invoke (this, new MenuItemClickEventArgs (true, item));
			}))));
			_Window.Show ();
		}

		public void Dismiss ()
		{
			if (_Window == null)
				return;
			_Window.Dismiss ();
			_Window = null;
			DismissEvent?.Invoke (this, new DismissEventArgs (this));
		}

		public class MenuItemClickEventArgs : EventArgs
		{
			public MenuItemClickEventArgs (bool handled, IMenuItem item) { Handled = handled; Item = item; }
			public bool Handled { get; set; }
			public IMenuItem Item { get; }
		}

		public class DismissEventArgs : EventArgs
		{
			public DismissEventArgs (PopupMenu menu) { Menu = menu; }
			public PopupMenu Menu { get; }
		}
	}
}
