// Stand-in for the list widgets of Android.Widget (BaseAdapter, AdapterView, AbsListView, ListView) and
// Android.Database.DataSetObserver: the list asks its adapter for every row's view, stacks them with the
// divider between, scrolls when a finger drags it past the touch slop, and reports taps on a row as item clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Database
{
	public abstract class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged () { }
	}
}

namespace Android.Widget
{
	public interface IListAdapter
	{
		int Count { get; }
		long GetItemId (int position);
		View GetView (int position, View convertView, ViewGroup parent);
		void RegisterDataSetObserver (Android.Database.DataSetObserver observer);
		void UnregisterDataSetObserver (Android.Database.DataSetObserver observer);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		readonly List<Android.Database.DataSetObserver> _Observers = new List<Android.Database.DataSetObserver> ();

		public abstract int Count { get; }
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		/// <summary>
		/// Returns null by default in this stub, whereas on Android GetItem is abstract and every
		/// adapter must supply it.
		/// </summary>
		public virtual Java.Lang.Object GetItem (int position) => null;

		public void RegisterDataSetObserver (Android.Database.DataSetObserver observer) => _Observers.Add (observer);
		public void UnregisterDataSetObserver (Android.Database.DataSetObserver observer) => _Observers.Remove (observer);

		public void NotifyDataSetChanged ()
		{
			foreach (var o in _Observers.ToList ())
				o.OnChanged ();
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this [int position] { get; }
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView (Context context) : base (context) { }

		public interface IOnItemClickListener
		{
			void OnItemClick (AdapterView parent, View view, int position, long id);
		}

		public IOnItemClickListener OnItemClickListener { get; set; }

		public abstract IListAdapter RawAdapter { get; }

		public int Count => RawAdapter?.Count ?? 0;

		public long GetItemIdAtPosition (int position)
		{
			var adapter = RawAdapter;
			return adapter == null || position < 0 || position >= adapter.Count ? long.MinValue : adapter.GetItemId (position);
		}

		public int SelectedItemPosition { get; protected set; } = -1;

		public abstract int FirstVisiblePosition { get; }

		public virtual bool PerformItemClick (View view, int position, long id)
		{
			if (OnItemClickListener == null)
				return false;
			OnItemClickListener.OnItemClick (this, view, position, id);
			return true;
		}
	}

	public abstract class AbsListView : AdapterView, ViewTreeObserver.IOnGlobalLayoutListener
	{
		protected AbsListView (Context context) : base (context) { }

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (ViewGroup.LayoutParams source) : base (source) { }
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams () => new LayoutParams (LayoutParams.MatchParent, LayoutParams.WrapContent);
		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p) => new LayoutParams (p);

		readonly HashSet<int> _Checked = new HashSet<int> ();

		public ChoiceMode ChoiceMode { get; set; }

		public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && _Checked.Count == 1 ? _Checked.First () : -1;

		public bool IsItemChecked (int position) => _Checked.Contains (position);

		public void SetItemChecked (int position, bool value)
		{
			if (ChoiceMode == ChoiceMode.None)
				return;
			if (value && ChoiceMode == ChoiceMode.Single)
				_Checked.Clear ();
			if (value) _Checked.Add (position); else _Checked.Remove (position);
			SelectedItemPosition = value ? position : SelectedItemPosition == position ? -1 : SelectedItemPosition;
			for (int i = 0; i < ChildCount; i++)
				GetChildAt (i).Activated = _Checked.Contains (i);
		}

		public void ClearChoices () { _Checked.Clear (); SelectedItemPosition = -1; }

		/// <summary>As on Android, a click checks the row when the list has a choice mode.</summary>
		public override bool PerformItemClick (View view, int position, long id)
		{
			if (ChoiceMode != ChoiceMode.None)
				SetItemChecked (position, true);
			return base.PerformItemClick (view, position, id);
		}

		/// <summary>Called only when the list is registered with a tree observer (it does not register itself).</summary>
		public virtual void OnGlobalLayout () { }

		/// <summary>Scrolls so the row's top is offset pixels below the list's top (clamped to the list's range).</summary>
		public void SmoothScrollToPositionFromTop (int position, int offset, int duration)
		{
			if (position < 0 || position >= ChildCount)
				return;
			// Jumps straight to the row and ignores duration, unlike Android, which animates the
			// scroll over that time.
			ScrollTo (0, GetChildAt (position).Top - offset);
		}

		public void SmoothScrollToPositionFromTop (int position, int offset) => SmoothScrollToPositionFromTop (position, offset, 0);
	}

	/// <summary>Every row is made anew (no recycled convertView), stacked with DividerHeight between rows.</summary>
	public class ListView : AbsListView
	{
		sealed class Observer : Android.Database.DataSetObserver
		{
			readonly ListView _List;
			public Observer (ListView list) { _List = list; }
			public override void OnChanged () => _List.DataChanged ();
		}

		IListAdapter _Adapter;
		readonly Observer _Observer;
		bool _DataChanged = true;
		Drawable _Divider;

		public ListView (Context context) : base (context)
		{
			_Observer = new Observer (this);
			VerticalScrollBarEnabled = true;
		}

		/// <summary>
		/// The attributes are dropped here, so a divider or other list settings written in a layout
		/// file have no effect, unlike Android's ListView, which reads them.
		/// </summary>
		public ListView (Context context, IAttributeSet attrs) : this (context) { }

		public IListAdapter Adapter {
			get => _Adapter;
			set {
				_Adapter?.UnregisterDataSetObserver (_Observer);
				_Adapter = value;
				_Adapter?.RegisterDataSetObserver (_Observer);
				DataChanged ();
			}
		}

		public override IListAdapter RawAdapter => _Adapter;

		public Drawable Divider {
			get => _Divider;
			set { _Divider = value; DividerHeight = value?.IntrinsicHeight > 0 ? value.IntrinsicHeight : DividerHeight; }
		}

		public int DividerHeight { get; set; } = 1;
		/// <summary>
		/// Only stored in this stub, with no effect on focus, while on Android it lets views inside
		/// rows take focus.
		/// </summary>
		public bool ItemsCanFocus { get; set; }

		void DataChanged ()
		{
			_DataChanged = true;
			RequestLayout ();
			Invalidate ();
		}

		void FillRows ()
		{
			if (!_DataChanged)
				return;
			_DataChanged = false;
			RemoveAllViews ();
			int n = _Adapter?.Count ?? 0;
			for (int i = 0; i < n; i++) {
				// Every row is built and kept as a child after each data change, always with a
				// null convertView. Android's ListView builds views only for the rows on screen
				// and passes recycled views back to GetView.
				var row = _Adapter.GetView (i, null, this);
				if (row.Parent != null)
					(row.Parent as ViewGroup)?.RemoveView (row);
				AddView (row, row.LayoutParameters ?? GenerateDefaultLayoutParams ());
				row.Activated = IsItemChecked (i);
			}
		}

		int _ContentHeight;

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			FillRows ();
			int width = ResolveSize (SuggestedMinimumWidth, widthMeasureSpec);
			int rowWidth = View.MeasureSpec.MakeMeasureSpec (Math.Max (0, width - PaddingLeft - PaddingRight), MeasureSpecMode.Exactly);
			int total = 0;
			for (int i = 0; i < ChildCount; i++) {
				var row = GetChildAt (i);
				var lp = row.LayoutParameters;
				int hs = lp.Height >= 0 ? View.MeasureSpec.MakeMeasureSpec (lp.Height, MeasureSpecMode.Exactly) : View.MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified);
				row.Measure (rowWidth, hs);
				total += row.MeasuredHeight + (i > 0 ? DividerHeight : 0);
			}
			_ContentHeight = total;
			SetMeasuredDimension (width, ResolveSize (total + PaddingTop + PaddingBottom, heightMeasureSpec));
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			int y = PaddingTop;
			for (int i = 0; i < ChildCount; i++) {
				var row = GetChildAt (i);
				row.Layout (PaddingLeft, y, PaddingLeft + row.MeasuredWidth, y + row.MeasuredHeight);
				y += row.MeasuredHeight + DividerHeight;
			}
			ScrollTo (0, ScrollY);
		}

		public override void ScrollTo (int x, int y) => base.ScrollTo (0, Math.Max (0, Math.Min (y, Math.Max (0, _ContentHeight - (Height - PaddingTop - PaddingBottom)))));

		protected override int ComputeVerticalScrollRange () => Math.Max (_ContentHeight, Height);

		public override int FirstVisiblePosition {
			get {
				for (int i = 0; i < ChildCount; i++)
					if (GetChildAt (i).Bottom > ScrollY)
						return i;
				return 0;
			}
		}

		protected override void DispatchDraw (Canvas canvas)
		{
			if (_Divider != null) {
				for (int i = 1; i < ChildCount; i++) {
					int top = GetChildAt (i).Top - DividerHeight;
					_Divider.SetBounds (0, top, Width, top + DividerHeight);
					_Divider.Draw (canvas);
				}
			}
			base.DispatchDraw (canvas);
		}

		int _DownRow = -1;
		readonly TouchDrag _Drag = new TouchDrag ();

		/// <summary>A finger moving more than the touch slop (8 px) scrolls the list instead of going to the row.</summary>
		public override bool OnInterceptTouchEvent (MotionEvent ev) => _Drag.Follow (ev, ev.GetY ());

		/// <summary>A tap on a row that no view inside took is an item click (and checks the row when the list has a choice mode); a drag scrolls.</summary>
		public override bool OnTouchEvent (MotionEvent e)
		{
			switch (e.ActionMasked) {
			case MotionEventActions.Down:
				_Drag.Follow (e, e.GetY ());
				_DownRow = RowAt (e.GetY () + ScrollY);
				return _DownRow >= 0 || base.OnTouchEvent (e);
			case MotionEventActions.Move:
				if (_Drag.Follow (e, e.GetY ())) {
					_DownRow = -1;
					ScrollBy (0, (int)(_Drag.Last - e.GetY ()));
					_Drag.Last = e.GetY ();
				}
				return true;
			case MotionEventActions.Up:
				_Drag.Dragging = false;
				int row = RowAt (e.GetY () + ScrollY);
				if (_DownRow >= 0 && row == _DownRow) {
					PerformItemClick (GetChildAt (row), row, GetItemIdAtPosition (row));
				}
				_DownRow = -1;
				return true;
			case MotionEventActions.Cancel:
				_DownRow = -1;
				_Drag.Dragging = false;
				return true;
			default:
				return true;
			}
		}

		int RowAt (float y)
		{
			for (int i = 0; i < ChildCount; i++) {
				var row = GetChildAt (i);
				if (y >= row.Top && y < row.Bottom)
					return i;
			}
			return -1;
		}
	}
}
