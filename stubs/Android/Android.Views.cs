// Stand-in for Android.Views: View and ViewGroup with a real tree (parent, children, attach/detach),
// the measure and layout pass (MeasureSpec, LayoutParams, margins), drawing into a Canvas
// (background, OnDraw, children translated and clipped), touch dispatch to the view under the point
// (OnInterceptTouchEvent, OnTouchEvent, TouchDelegate, click and long click), focus, scrolling,
// ViewTreeObserver global-layout callbacks, and ViewRootImpl, which plays the window: it runs the
// layout pass and drawing on the main looper when a view asks for them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		Left = 3,
		Top = 48,
		Right = 5,
		Bottom = 80,
		CenterHorizontal = 1,
		CenterVertical = 16,
		Center = 17,
		FillHorizontal = 7,
		FillVertical = 112,
		Fill = 119,
		Start = 8388611,
		End = 8388613,
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 1073741824,
		AtMost = -2147483648,
	}

	public enum FocusSearchDirection
	{
		Backward = 1,
		Forward = 2,
		Left = 17,
		Up = 33,
		Right = 66,
		Down = 130,
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
		Outside = 4,
		PointerDown = 5,
		PointerUp = 6,
		Mask = 255,
	}

	public enum KeyEventActions
	{
		Down = 0,
		Up = 1,
	}

	public enum Keycode
	{
		Unknown = 0,
		Back = 4,
		Enter = 66,
		Del = 67,
	}

	public interface IViewParent
	{
		IViewParent Parent { get; }
		void RequestLayout ();
		void InvalidateChild (View child);
	}

	public interface IViewManager
	{
		void AddView (View view, ViewGroup.LayoutParams @params);
		void RemoveView (View view);
		void UpdateViewLayout (View view, ViewGroup.LayoutParams @params);
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent (KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	/// <summary>A touch event: one or more pointers, each with an id and a position in the receiving view's coordinates.</summary>
	public class MotionEvent : Java.Lang.Object
	{
		readonly List<(int id, float x, float y)> _Pointers;

		MotionEvent (long downTime, long eventTime, MotionEventActions action, int actionIndex, List<(int, float, float)> pointers)
		{
			DownTime = downTime;
			EventTime = eventTime;
			ActionMasked = action;
			ActionIndex = actionIndex;
			_Pointers = pointers;
		}

		/// <summary>
		/// A new event's RawX and RawY stay 0 here, unlike Android, where they start equal to x and
		/// y. Only SetRaw fills them.
		/// </summary>
		public static MotionEvent Obtain (long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
			=> new MotionEvent (downTime, eventTime, action, 0, new List<(int, float, float)> { (0, x, y) });

		public static MotionEvent Obtain (MotionEvent other)
			=> new MotionEvent (other.DownTime, other.EventTime, other.ActionMasked, other.ActionIndex, other._Pointers.ToList ()) { RawX = other.RawX, RawY = other.RawY };

		/// <summary>An event with several pointers (ids and positions); actionIndex names the pointer that went down or up.</summary>
		public static MotionEvent ObtainMulti (long downTime, long eventTime, MotionEventActions action, int actionIndex, IEnumerable<(int id, float x, float y)> pointers)
			=> new MotionEvent (downTime, eventTime, action, actionIndex, pointers.ToList ());

		public long DownTime { get; }
		public long EventTime { get; }
		public MotionEventActions ActionMasked { get; }
		public int ActionIndex { get; }
		public MotionEventActions Action => ActionIndex == 0 ? ActionMasked : (MotionEventActions)((int)ActionMasked | (ActionIndex << 8));
		public int PointerCount => _Pointers.Count;
		public int GetPointerId (int pointerIndex) => _Pointers [pointerIndex].id;
		public float GetX () => _Pointers [0].x;
		public float GetY () => _Pointers [0].y;
		public float GetX (int pointerIndex) => _Pointers [pointerIndex].x;
		public float GetY (int pointerIndex) => _Pointers [pointerIndex].y;
		public float RawX { get; private set; }
		public float RawY { get; private set; }

		public void OffsetLocation (float deltaX, float deltaY)
		{
			for (int i = 0; i < _Pointers.Count; i++)
				_Pointers [i] = (_Pointers [i].id, _Pointers [i].x + deltaX, _Pointers [i].y + deltaY);
		}

		public void SetLocation (float x, float y) => OffsetLocation (x - GetX (), y - GetY ());

		internal void SetRaw () { RawX = GetX (); RawY = GetY (); }

		/// <summary>
		/// This does nothing in the stub. On Android it returns the event to a pool, and the event
		/// must not be used afterwards.
		/// </summary>
		public void Recycle () { }
	}

	/// <summary>Sends touches that land in a region of the owner to another view (its child).</summary>
	public class TouchDelegate : Java.Lang.Object
	{
		readonly Rect _Bounds;
		readonly View _DelegateView;
		bool _Targeted;

		public TouchDelegate (Rect bounds, View delegateView)
		{
			_Bounds = bounds;
			_DelegateView = delegateView;
		}

		/// <summary>
		/// Android's TouchDelegate also widens the bounds by the touch slop. When it forwards, it
		/// moves the point to the delegate's centre, or far outside the delegate once the finger
		/// has left. Here the point is only shifted by the delegate's Left and Top.
		/// </summary>
		public bool OnTouchEvent (MotionEvent e)
		{
			int x = (int)e.GetX (), y = (int)e.GetY ();
			bool send = false;
			switch (e.ActionMasked) {
			case MotionEventActions.Down:
				_Targeted = _Bounds.Contains (x, y);
				send = _Targeted;
				break;
			case MotionEventActions.Up:
			case MotionEventActions.Move:
			case MotionEventActions.Cancel:
				send = _Targeted;
				if (e.ActionMasked != MotionEventActions.Move)
					_Targeted = false;
				break;
			}
			if (!send)
				return false;
			var forwarded = MotionEvent.Obtain (e);
			forwarded.OffsetLocation (-_DelegateView.Left, -_DelegateView.Top);
			return _DelegateView.DispatchTouchEvent (forwarded);
		}
	}

	public class ViewTreeObserver : Java.Lang.Object
	{
		readonly List<IOnGlobalLayoutListener> _GlobalLayout = new List<IOnGlobalLayoutListener> ();

		public interface IOnGlobalLayoutListener
		{
			void OnGlobalLayout ();
		}

		public bool IsAlive { get; internal set; } = true;

		public void AddOnGlobalLayoutListener (IOnGlobalLayoutListener listener)
		{
			if (listener == null)
				throw new ArgumentNullException (nameof (listener));
			_GlobalLayout.Add (listener);
		}

		public void RemoveOnGlobalLayoutListener (IOnGlobalLayoutListener listener) => _GlobalLayout.Remove (listener);

		public void RemoveGlobalOnLayoutListener (IOnGlobalLayoutListener listener) => _GlobalLayout.Remove (listener);

		/// <summary>Calls every listener once, on a copy of the list, so listeners may remove themselves.</summary>
		public void DispatchOnGlobalLayout ()
		{
			foreach (var l in _GlobalLayout.ToList ())
				l.OnGlobalLayout ();
		}

		internal void Merge (ViewTreeObserver other)
		{
			if (other == null || other == this)
				return;
			_GlobalLayout.AddRange (other._GlobalLayout);
			other._GlobalLayout.Clear ();
			other.IsAlive = false;
		}
	}

	/// <summary>What the views of one window share: the window (ViewRootImpl), the focused view and the tree observer.</summary>
	sealed class AttachInfo
	{
		public ViewRootImpl Root;
		public View Focused;
		public readonly ViewTreeObserver TreeObserver = new ViewTreeObserver ();
		public readonly Android.OS.IBinder WindowToken = new Android.OS.Binder ();
	}

	public class View : Java.Lang.Object
	{
		#region construct

		public View (Context context)
		{
			Context = context;
		}

		public View (Context context, IAttributeSet attrs) : this (context) { }

		public View (Context context, IAttributeSet attrs, int defStyle) : this (context) { }

		protected View (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		#endregion

		public Context Context { get; private set; }
		public Android.Content.Res.Resources Resources => Context?.Resources;
		public int Id { get; set; } = -1;
		public object Tag { get; set; }

		public interface IOnClickListener
		{
			void OnClick (View v);
		}

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs (bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		#region tree

		internal IViewParent _Parent;
		internal AttachInfo _AttachInfo;
		ViewTreeObserver _FloatingObserver;

		public IViewParent Parent => _Parent;

		public View RootView {
			get {
				View v = this;
				while (v._Parent is View p)
					v = p;
				return v;
			}
		}

		public bool IsAttachedToWindow => _AttachInfo != null;

		public ViewTreeObserver ViewTreeObserver {
			get {
				if (_AttachInfo != null)
					return _AttachInfo.TreeObserver;
				return _FloatingObserver ?? (_FloatingObserver = new ViewTreeObserver ());
			}
		}

		public Android.OS.IBinder WindowToken => _AttachInfo?.WindowToken;

		internal virtual void DispatchAttachedToWindow (AttachInfo info)
		{
			_AttachInfo = info;
			info.TreeObserver.Merge (_FloatingObserver);
			_FloatingObserver = null;
			OnAttachedToWindow ();
		}

		internal virtual void DispatchDetachedFromWindow ()
		{
			if (_AttachInfo != null && _AttachInfo.Focused == this)
				_AttachInfo.Focused = null;
			OnDetachedFromWindow ();
			_AttachInfo = null;
		}

		protected virtual void OnAttachedToWindow () { }

		protected virtual void OnDetachedFromWindow () { }

		public virtual void BringToFront ()
		{
			if (_Parent is ViewGroup group)
				group.BringChildToFront (this);
		}

		#endregion

		#region layout parameters, visibility, padding

		ViewGroup.LayoutParams _LayoutParameters;

		public ViewGroup.LayoutParams LayoutParameters {
			get => _LayoutParameters;
			set {
				_LayoutParameters = value ?? throw new ArgumentNullException (nameof (value));
				RequestLayout ();
			}
		}

		internal void SetLayoutParamsQuietly (ViewGroup.LayoutParams p) => _LayoutParameters = p;

		ViewStates _Visibility = ViewStates.Visible;

		public ViewStates Visibility {
			get => _Visibility;
			set {
				if (_Visibility == value)
					return;
				var wasGone = _Visibility == ViewStates.Gone || value == ViewStates.Gone;
				_Visibility = value;
				if (wasGone)
					RequestLayout ();
				Invalidate ();
			}
		}

		/// <summary>
		/// A visible view with no window still counts as shown here. On Android, isShown gives
		/// false once the parent chain ends without reaching a window.
		/// </summary>
		public bool IsShown {
			get {
				View v = this;
				while (v != null) {
					if (v.Visibility != ViewStates.Visible)
						return false;
					v = v._Parent as View;
				}
				return true;
			}
		}

		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }

		public virtual void SetPadding (int left, int top, int right, int bottom)
		{
			PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
			RequestLayout ();
		}

		public int MinimumWidth { get; private set; }
		public int MinimumHeight { get; private set; }
		public void SetMinimumWidth (int minWidth) { MinimumWidth = minWidth; RequestLayout (); }
		public void SetMinimumHeight (int minHeight) { MinimumHeight = minHeight; RequestLayout (); }

		protected virtual int SuggestedMinimumWidth => Math.Max (MinimumWidth, Background?.IntrinsicWidth ?? 0);
		protected virtual int SuggestedMinimumHeight => Math.Max (MinimumHeight, Background?.IntrinsicHeight ?? 0);

		#endregion

		#region measure and layout

		public static class MeasureSpec
		{
			const int ModeMask = unchecked((int)0xC0000000);

			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

			public static MeasureSpecMode GetMode (int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

			public static int GetSize (int measureSpec) => measureSpec & ~ModeMask;
		}

		bool _LayoutRequested = true;
		bool _MeasuredDimensionSet;
		int _OldWidthSpec = int.MinValue + 1, _OldHeightSpec = int.MinValue + 1;

		public bool IsLayoutRequested => _LayoutRequested;
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }

		/// <summary>Measures the view; a spec whose mode is not one of the three counts as Unspecified.</summary>
		public void Measure (int widthMeasureSpec, int heightMeasureSpec)
		{
			if (!_LayoutRequested && widthMeasureSpec == _OldWidthSpec && heightMeasureSpec == _OldHeightSpec)
				return;
			_MeasuredDimensionSet = false;
			OnMeasure (widthMeasureSpec, heightMeasureSpec);
			if (!_MeasuredDimensionSet)
				throw new InvalidOperationException (GetType ().Name + ".OnMeasure did not call SetMeasuredDimension");
			_OldWidthSpec = widthMeasureSpec;
			_OldHeightSpec = heightMeasureSpec;
		}

		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension (GetDefaultSize (SuggestedMinimumWidth, widthMeasureSpec), GetDefaultSize (SuggestedMinimumHeight, heightMeasureSpec));
		}

		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
			_MeasuredDimensionSet = true;
		}

		public static int GetDefaultSize (int size, int measureSpec)
		{
			switch (MeasureSpec.GetMode (measureSpec)) {
			case MeasureSpecMode.Exactly:
			case MeasureSpecMode.AtMost:
				return MeasureSpec.GetSize (measureSpec);
			default:
				return size;
			}
		}

		/// <summary>The size a view wants within a spec: exact sizes win, AtMost caps it.</summary>
		public static int ResolveSize (int size, int measureSpec)
		{
			var specSize = MeasureSpec.GetSize (measureSpec);
			switch (MeasureSpec.GetMode (measureSpec)) {
			case MeasureSpecMode.Exactly: return specSize;
			case MeasureSpecMode.AtMost: return Math.Min (size, specSize);
			default: return size;
			}
		}

		int _Left, _Top, _Right, _Bottom;

		public int Left { get => _Left; set => SetFrame (value, _Top, _Right, _Bottom); }
		public int Top { get => _Top; set => SetFrame (_Left, value, _Right, _Bottom); }
		public int Right { get => _Right; set => SetFrame (_Left, _Top, value, _Bottom); }
		public int Bottom { get => _Bottom; set => SetFrame (_Left, _Top, _Right, value); }
		public int Width => _Right - _Left;
		public int Height => _Bottom - _Top;

		/// <summary>
		/// TranslationX, TranslationY and Alpha are plain properties in this stub. Setting them
		/// schedules no redraw, and Alpha is never applied when drawing. On Android, setting either
		/// one redraws the view, and alpha fades it.
		/// </summary>
		public float TranslationX { get; set; }
		public float TranslationY { get; set; }
		public float X { get => _Left + TranslationX; set { TranslationX = value - _Left; Invalidate (); } }
		public float Y { get => _Top + TranslationY; set { TranslationY = value - _Top; Invalidate (); } }
		public float Alpha { get; set; } = 1f;

		bool SetFrame (int left, int top, int right, int bottom)
		{
			if (left == _Left && top == _Top && right == _Right && bottom == _Bottom)
				return false;
			int oldW = Width, oldH = Height;
			_Left = left; _Top = top; _Right = right; _Bottom = bottom;
			if (Width != oldW || Height != oldH)
				OnSizeChanged (Width, Height, oldW, oldH);
			Invalidate ();
			return true;
		}

		public void Layout (int l, int t, int r, int b)
		{
			bool changed = SetFrame (l, t, r, b);
			if (changed || _LayoutRequested)
				OnLayout (changed, l, t, r, b);
			_LayoutRequested = false;
		}

		protected virtual void OnLayout (bool changed, int left, int top, int right, int bottom) { }

		protected virtual void OnSizeChanged (int w, int h, int oldw, int oldh) { }

		/// <summary>Marks this view for measure and layout and asks the parent too, unless the parent already asked.</summary>
		public virtual void RequestLayout ()
		{
			_LayoutRequested = true;
			if (_Parent != null && !(_Parent is View parent && parent.IsLayoutRequested))
				_Parent.RequestLayout ();
		}

		public void ForceLayout () => _LayoutRequested = true;

		#endregion

		#region drawing

		bool _WillNotDraw;
		Drawable _Background;

		public bool WillNotDraw () => _WillNotDraw;
		public void SetWillNotDraw (bool willNotDraw) { _WillNotDraw = willNotDraw; }

		public Drawable Background {
			get => _Background;
			set {
				_Background = value;
				value?.SetState (DrawableState ());
				Invalidate ();
			}
		}

		public void SetBackgroundColor (Color color) => Background = new ColorDrawable (color);

		public virtual void Invalidate ()
		{
			_AttachInfo?.Root?.ScheduleDraw ();
		}

		public void PostInvalidate () => Post (Invalidate);

		/// <summary>Draws the background, then (unless the view will not draw) OnDraw, then the children.</summary>
		public virtual void Draw (Canvas canvas)
		{
			if (_Background != null) {
				_Background.SetBounds (ScrollX, ScrollY, ScrollX + Width, ScrollY + Height);
				_Background.Draw (canvas);
			}
			if (!_WillNotDraw)
				OnDraw (canvas);
			DispatchDraw (canvas);
		}

		protected virtual void OnDraw (Canvas canvas) { }

		protected virtual void DispatchDraw (Canvas canvas) { }

		#endregion

		#region state for drawables

		bool _Selected, _Activated, _Enabled = true, _Pressed;

		public bool Selected { get => _Selected; set { _Selected = value; RefreshDrawableState (); } }
		public bool Activated { get => _Activated; set { _Activated = value; RefreshDrawableState (); } }
		public bool Enabled { get => _Enabled; set { _Enabled = value; RefreshDrawableState (); } }
		public bool Pressed { get => _Pressed; set { _Pressed = value; RefreshDrawableState (); } }

		protected virtual int [] DrawableState ()
		{
			var states = new List<int> ();
			if (_Enabled) states.Add (Android.Resource.Attribute.StateEnabled);
			if (_Selected) states.Add (Android.Resource.Attribute.StateSelected);
			if (_Activated) states.Add (Android.Resource.Attribute.StateActivated);
			if (_Pressed) states.Add (Android.Resource.Attribute.StatePressed);
			if (IsFocused) states.Add (Android.Resource.Attribute.StateFocused);
			return states.ToArray ();
		}

		public void RefreshDrawableState ()
		{
			_Background?.SetState (DrawableState ());
			Invalidate ();
		}

		#endregion

		#region main thread

		/// <summary>Queues the action on the main looper (views have no other thread to run on).</summary>
		public bool Post (Action action)
		{
			Looper.MainLooper.Enqueue (action, 0);
			return true;
		}

		public bool PostDelayed (Action action, long delayMillis)
		{
			Looper.MainLooper.Enqueue (action, delayMillis);
			return true;
		}

		public bool RemoveCallbacks (Action action) => Looper.MainLooper.Remove (action);

		#endregion

		#region focus

		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }

		public bool IsFocused => _AttachInfo != null ? _AttachInfo.Focused == this : _FocusedDetached;
		bool _FocusedDetached;

		public virtual bool HasFocus => FindFocus () != null;

		public virtual View FindFocus () => IsFocused ? this : null;

		public bool RequestFocus ()
		{
			if (!(Focusable || FocusableInTouchMode) || Visibility != ViewStates.Visible)
				return false;
			if (IsFocused)
				return true;
			if (_AttachInfo == null) {
				_FocusedDetached = true;
				OnFocusChanged (true, FocusSearchDirection.Down, null);
				return true;
			}
			var old = _AttachInfo.Focused;
			_AttachInfo.Focused = this;
			if (old != null)
				old.OnFocusChanged (false, FocusSearchDirection.Down, null);
			OnFocusChanged (true, FocusSearchDirection.Down, null);
			return true;
		}

		public void ClearFocus ()
		{
			if (!IsFocused)
				return;
			if (_AttachInfo != null)
				_AttachInfo.Focused = null;
			_FocusedDetached = false;
			OnFocusChanged (false, FocusSearchDirection.Down, null);
		}

		protected virtual void OnFocusChanged (bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
		{
			RefreshDrawableState ();
		}

		#endregion

		#region touch

		public const long LongPressTimeout = 500;

		public bool Clickable { get; set; }
		public bool LongClickable { get; set; }
		public TouchDelegate TouchDelegate { get; set; }

		EventHandler _Click;
		EventHandler<LongClickEventArgs> _LongClick;
		IOnClickListener _ClickListener;

		public event EventHandler Click {
			add { _Click += value; Clickable = true; }
			remove { _Click -= value; }
		}

		public event EventHandler<LongClickEventArgs> LongClick {
			add { _LongClick += value; LongClickable = true; }
			remove { _LongClick -= value; }
		}

		public void SetOnClickListener (IOnClickListener listener)
		{
			_ClickListener = listener;
			if (listener != null)
				Clickable = true;
		}

		public bool PerformClick ()
		{
			if (_Click == null && _ClickListener == null)
				return false;
			_Click?.Invoke (this, EventArgs.Empty);
			_ClickListener?.OnClick (this);
			return true;
		}

		public bool PerformLongClick ()
		{
			if (_LongClick == null)
				return false;
			var args = new LongClickEventArgs (true);
			_LongClick.Invoke (this, args);
			return args.Handled;
		}

		public virtual bool DispatchTouchEvent (MotionEvent e)
		{
			if (!Enabled)
				return Clickable || LongClickable;
			return OnTouchEvent (e);
		}

		Action _PendingLongPress;
		bool _LongPressFired;

		/// <summary>
		/// A clickable view takes the gesture: down presses it and arms the long press (LongPressTimeout on
		/// the main looper); up before that clicks, after it does nothing more.
		/// </summary>
		public virtual bool OnTouchEvent (MotionEvent e)
		{
			if (TouchDelegate != null && TouchDelegate.OnTouchEvent (e))
				return true;
			if (!(Clickable || LongClickable))
				return false;
			switch (e.ActionMasked) {
			case MotionEventActions.Down:
				Pressed = true;
				_LongPressFired = false;
				if (LongClickable) {
					_PendingLongPress = () => {
						_PendingLongPress = null;
						if (Pressed && PerformLongClick ()) {
							_LongPressFired = true;
							Pressed = false;
						}
					};
					PostDelayed (_PendingLongPress, LongPressTimeout);
				}
				break;
			case MotionEventActions.Up:
				CancelLongPress ();
				if (Pressed && !_LongPressFired) {
					Pressed = false;
					if (FocusableInTouchMode)
						RequestFocus ();
					// Android posts the click so it runs after the up event has been handled. Here
					// it runs inside the dispatch of the up event.
					PerformClick ();
				}
				Pressed = false;
				break;
			case MotionEventActions.Cancel:
				CancelLongPress ();
				Pressed = false;
				break;
			case MotionEventActions.Move:
				// Android lets the finger go a touch slop beyond the edges before it drops the
				// press. Here any point outside the view's bounds cancels it.
				if (e.GetX () < 0 || e.GetY () < 0 || e.GetX () >= Width || e.GetY () >= Height) {
					CancelLongPress ();
					Pressed = false;
				}
				break;
			}
			return true;
		}

		void CancelLongPress ()
		{
			if (_PendingLongPress != null)
				RemoveCallbacks (_PendingLongPress);
			_PendingLongPress = null;
		}

		#endregion

		#region keys and input

		public virtual bool OnKeyPreIme (Keycode keyCode, KeyEvent e) => false;

		public virtual Android.Views.InputMethods.IInputConnection OnCreateInputConnection (Android.Views.InputMethods.EditorInfo outAttrs) => null;

		#endregion

		#region scrolling

		int _ScrollX, _ScrollY;

		public int ScrollX { get => _ScrollX; set => ScrollTo (value, _ScrollY); }
		public int ScrollY { get => _ScrollY; set => ScrollTo (_ScrollX, value); }

		/// <summary>No view here draws faded edges, so their length is 0.</summary>
		public int VerticalFadingEdgeLength => 0;

		public bool HorizontalScrollBarEnabled { get; set; }
		public bool VerticalScrollBarEnabled { get; set; }

		public virtual void ScrollTo (int x, int y)
		{
			if (x == _ScrollX && y == _ScrollY)
				return;
			int oldX = _ScrollX, oldY = _ScrollY;
			_ScrollX = x;
			_ScrollY = y;
			OnScrollChanged (x, y, oldX, oldY);
			Invalidate ();
		}

		public void ScrollBy (int x, int y) => ScrollTo (_ScrollX + x, _ScrollY + y);

		protected virtual void OnScrollChanged (int l, int t, int oldl, int oldt) { }

		/// <summary>
		/// Android returns the scroll offset as it is, even when negative. This stub clamps it to
		/// 0, so a view scrolled to -10 reports an offset of 0 and cannot scroll up.
		/// </summary>
		protected virtual int ComputeHorizontalScrollOffset () => Math.Max (0, _ScrollX);
		protected virtual int ComputeHorizontalScrollRange () => Width;
		protected virtual int ComputeHorizontalScrollExtent () => Width;
		protected virtual int ComputeVerticalScrollOffset () => Math.Max (0, _ScrollY);
		protected virtual int ComputeVerticalScrollRange () => Height;
		protected virtual int ComputeVerticalScrollExtent () => Height;

		/// <summary>Negative direction asks whether it can scroll up, positive down.</summary>
		public bool CanScrollVertically (int direction)
		{
			int offset = ComputeVerticalScrollOffset ();
			int range = ComputeVerticalScrollRange () - ComputeVerticalScrollExtent ();
			if (range == 0)
				return false;
			return direction < 0 ? offset > 0 : offset < range - 1;
		}

		public bool CanScrollHorizontally (int direction)
		{
			int offset = ComputeHorizontalScrollOffset ();
			int range = ComputeHorizontalScrollRange () - ComputeHorizontalScrollExtent ();
			if (range == 0)
				return false;
			return direction < 0 ? offset > 0 : offset < range - 1;
		}

		#endregion

		/// <summary>The view's top-left on the window (the root's coordinates).</summary>
		public void GetLocationInWindow (int [] location)
		{
			float x = 0, y = 0;
			View v = this;
			while (v != null) {
				x += v.Left + v.TranslationX;
				y += v.Top + v.TranslationY;
				var parent = v._Parent as View;
				if (parent != null) {
					x -= parent.ScrollX;
					y -= parent.ScrollY;
				}
				v = parent;
			}
			location [0] = (int)x;
			location [1] = (int)y;
		}

		/// <summary>
		/// The window sits at the screen's origin in this stub, so both locations are equal. On
		/// Android the window's own position on screen is added.
		/// </summary>
		public void GetLocationOnScreen (int [] location) => GetLocationInWindow (location);

		public override string ToString () => GetType ().Name + "{" + _Left + "," + _Top + "-" + _Right + "," + _Bottom + "}";
	}

	public abstract class ViewGroup : View, IViewParent, IViewManager
	{
		readonly List<View> _Children = new List<View> ();

		protected ViewGroup (Context context) : base (context) { }
		protected ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ViewGroup (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }
		protected ViewGroup (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		#region layout params

		public class LayoutParams : Java.Lang.Object
		{
			public const int FillParent = -1;
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height) { Width = width; Height = height; }
			public LayoutParams (LayoutParams source) : this (source.Width, source.Height) { }

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }
			public MarginLayoutParams (LayoutParams source) : base (source)
			{
				if (source is MarginLayoutParams m)
					SetMargins (m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
			}

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }

			public void SetMargins (int left, int top, int right, int bottom)
			{
				LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
			}
		}

		protected virtual LayoutParams GenerateDefaultLayoutParams () => new LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent);

		protected virtual bool CheckLayoutParams (LayoutParams p) => p != null;

		protected virtual LayoutParams GenerateLayoutParams (LayoutParams p) => p;

		#endregion

		#region children

		public int ChildCount => _Children.Count;
		public View GetChildAt (int index) => index >= 0 && index < _Children.Count ? _Children [index] : null;
		public int IndexOfChild (View child) => _Children.IndexOf (child);

		public void AddView (View child) => AddView (child, -1);

		public void AddView (View child, int index)
		{
			var p = child.LayoutParameters ?? GenerateDefaultLayoutParams ();
			AddView (child, index, p);
		}

		public void AddView (View child, int width, int height)
		{
			var p = GenerateDefaultLayoutParams ();
			p.Width = width;
			p.Height = height;
			AddView (child, -1, p);
		}

		public void AddView (View child, LayoutParams @params) => AddView (child, -1, @params);

		/// <summary>Adds the child; a child that already has a parent is refused, as on Android.</summary>
		public virtual void AddView (View child, int index, LayoutParams @params)
		{
			if (child == null)
				throw new ArgumentNullException (nameof (child));
			if (child._Parent != null)
				throw new InvalidOperationException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (!CheckLayoutParams (@params))
				@params = GenerateLayoutParams (@params);
			child.SetLayoutParamsQuietly (@params);
			if (index < 0 || index > _Children.Count)
				_Children.Add (child);
			else
				_Children.Insert (index, child);
			child._Parent = this;
			child.ForceLayout ();
			if (_AttachInfo != null)
				child.DispatchAttachedToWindow (_AttachInfo);
			RequestLayout ();
			Invalidate ();
		}

		public virtual void RemoveView (View view)
		{
			int index = _Children.IndexOf (view);
			if (index >= 0)
				RemoveViewAt (index);
		}

		public virtual void RemoveViewAt (int index)
		{
			var child = _Children [index];
			_Children.RemoveAt (index);
			if (child._AttachInfo != null)
				child.DispatchDetachedFromWindow ();
			child._Parent = null;
			RequestLayout ();
			Invalidate ();
		}

		public virtual void RemoveAllViews ()
		{
			while (_Children.Count > 0)
				RemoveViewAt (_Children.Count - 1);
		}

		public void UpdateViewLayout (View view, LayoutParams @params)
		{
			view.LayoutParameters = @params;
		}

		internal void BringChildToFront (View child)
		{
			if (_Children.Remove (child)) {
				_Children.Add (child);
				RequestLayout ();
				Invalidate ();
			}
		}

		public void InvalidateChild (View child) => Invalidate ();

		internal override void DispatchAttachedToWindow (AttachInfo info)
		{
			base.DispatchAttachedToWindow (info);
			foreach (var child in _Children.ToList ())
				child.DispatchAttachedToWindow (info);
		}

		internal override void DispatchDetachedFromWindow ()
		{
			foreach (var child in _Children.ToList ())
				child.DispatchDetachedFromWindow ();
			base.DispatchDetachedFromWindow ();
		}

		public override View FindFocus ()
		{
			if (IsFocused)
				return this;
			foreach (var child in _Children) {
				var f = child.FindFocus ();
				if (f != null)
					return f;
			}
			return null;
		}

		#endregion

		#region measuring children

		/// <summary>The spec a child gets from its parent's spec, the parent's used space and the child's wanted size.</summary>
		public static int GetChildMeasureSpec (int spec, int padding, int childDimension)
		{
			var specMode = MeasureSpec.GetMode (spec);
			int size = Math.Max (0, MeasureSpec.GetSize (spec) - padding);
			if (childDimension >= 0)
				return MeasureSpec.MakeMeasureSpec (childDimension, MeasureSpecMode.Exactly);
			switch (specMode) {
			case MeasureSpecMode.Exactly:
				return childDimension == LayoutParams.MatchParent
					? MeasureSpec.MakeMeasureSpec (size, MeasureSpecMode.Exactly)
					: MeasureSpec.MakeMeasureSpec (size, MeasureSpecMode.AtMost);
			case MeasureSpecMode.AtMost:
				return MeasureSpec.MakeMeasureSpec (size, MeasureSpecMode.AtMost);
			default:
				return MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified);
			}
		}

		protected virtual void MeasureChild (View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec)
		{
			var lp = child.LayoutParameters;
			child.Measure (
				GetChildMeasureSpec (parentWidthMeasureSpec, PaddingLeft + PaddingRight, lp.Width),
				GetChildMeasureSpec (parentHeightMeasureSpec, PaddingTop + PaddingBottom, lp.Height));
		}

		protected virtual void MeasureChildWithMargins (View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
		{
			var lp = child.LayoutParameters;
			var m = lp as MarginLayoutParams;
			int mh = m == null ? 0 : m.LeftMargin + m.RightMargin;
			int mv = m == null ? 0 : m.TopMargin + m.BottomMargin;
			child.Measure (
				GetChildMeasureSpec (parentWidthMeasureSpec, PaddingLeft + PaddingRight + mh + widthUsed, lp.Width),
				GetChildMeasureSpec (parentHeightMeasureSpec, PaddingTop + PaddingBottom + mv + heightUsed, lp.Height));
		}

		protected abstract override void OnLayout (bool changed, int l, int t, int r, int b);

		#endregion

		#region drawing

		/// <summary>Draws each visible child translated to its frame (this view's scroll is already on the canvas: its parent put it there) and clipped to it.</summary>
		protected override void DispatchDraw (Canvas canvas)
		{
			foreach (var child in _Children.ToList ()) {
				if (child.Visibility != ViewStates.Visible)
					continue;
				canvas.Save ();
				canvas.Translate (child.Left + child.TranslationX, child.Top + child.TranslationY);
				canvas.ClipRect (0, 0, child.Width, child.Height);
				canvas.Translate (-child.ScrollX, -child.ScrollY);
				child.Draw (canvas);
				canvas.Restore ();
			}
		}

		#endregion

		#region touch

		View _TouchTarget;

		public virtual bool OnInterceptTouchEvent (MotionEvent ev) => false;

		/// <summary>
		/// A down goes to the topmost visible child under the point (unless this group intercepts it); the
		/// child that takes it gets the rest of the gesture. Otherwise the group's own OnTouchEvent runs.
		/// </summary>
		public override bool DispatchTouchEvent (MotionEvent e)
		{
			if (e.ActionMasked == MotionEventActions.Down) {
				_TouchTarget = null;
				if (!OnInterceptTouchEvent (e)) {
					float x = e.GetX () + ScrollX, y = e.GetY () + ScrollY;
					for (int i = _Children.Count - 1; i >= 0; i--) {
						var child = _Children [i];
						if (child.Visibility != ViewStates.Visible)
							continue;
						float cx = x - child.Left - child.TranslationX, cy = y - child.Top - child.TranslationY;
						if (cx < 0 || cy < 0 || cx >= child.Width || cy >= child.Height)
							continue;
						var forwarded = MotionEvent.Obtain (e);
						forwarded.OffsetLocation (-(child.Left + child.TranslationX - ScrollX), -(child.Top + child.TranslationY - ScrollY));
						if (child.DispatchTouchEvent (forwarded)) {
							_TouchTarget = child;
							return true;
						}
					}
				}
				return base.DispatchTouchEvent (e);
			}
			// The whole gesture stays with this one target, extra pointers included. Android can
			// split pointers that land on other children among those children. It also lets a
			// child stop its parents from intercepting, which this stub has no way to do.
			if (_TouchTarget != null) {
				if (OnInterceptTouchEvent (e)) {
					var cancel = MotionEvent.Obtain (e.DownTime, e.EventTime, MotionEventActions.Cancel, e.GetX (), e.GetY (), 0);
					_TouchTarget.DispatchTouchEvent (cancel);
					_TouchTarget = null;
					return true;
				}
				var target = _TouchTarget;
				var forwarded = MotionEvent.Obtain (e);
				forwarded.OffsetLocation (-(target.Left + target.TranslationX - ScrollX), -(target.Top + target.TranslationY - ScrollY));
				if (e.ActionMasked == MotionEventActions.Up || e.ActionMasked == MotionEventActions.Cancel)
					_TouchTarget = null;
				return target.DispatchTouchEvent (forwarded);
			}
			return base.DispatchTouchEvent (e);
		}

		#endregion
	}

	/// <summary>
	/// The window of one root view (Android's ViewRootImpl): it measures the root exactly to the window's
	/// size, lays it out, tells the tree observer, and draws into a recording Canvas. A RequestLayout or
	/// Invalidate anywhere in the tree schedules this on the main looper.
	/// </summary>
	public sealed class ViewRootImpl : Java.Lang.Object, IViewParent
	{
		readonly AttachInfo _Info = new AttachInfo ();
		bool _TraversalScheduled;

		public ViewRootImpl (View view, int width, int height)
		{
			if (view._Parent != null)
				throw new InvalidOperationException ("The view already has a parent");
			View = view;
			Width = width;
			Height = height;
			_Info.Root = this;
			view._Parent = this;
			view.DispatchAttachedToWindow (_Info);
			ScheduleTraversals ();
		}

		public View View { get; }
		public int Width { get; }
		public int Height { get; }
		public IViewParent Parent => null;

		/// <summary>What the last frame drew.</summary>
		public Canvas LastFrame { get; private set; }

		public View FocusedView => _Info.Focused;

		bool _Drawing;

		public void RequestLayout () => ScheduleTraversals ();
		public void InvalidateChild (View child) => ScheduleDraw ();

		/// <summary>An invalidation while the frame is being drawn is part of that frame.</summary>
		internal void ScheduleDraw ()
		{
			if (!_Drawing)
				ScheduleTraversals ();
		}

		void ScheduleTraversals ()
		{
			if (_TraversalScheduled)
				return;
			_TraversalScheduled = true;
			Looper.MainLooper.Enqueue (() => {
				if (_TraversalScheduled)
					PerformTraversals ();
			}, 0);
		}

		/// <summary>Measure and layout while anything asks for it (at most a few rounds), the global-layout callbacks, then a draw.</summary>
		public Canvas PerformTraversals ()
		{
			_TraversalScheduled = false;
			for (int round = 0; round < 8 && View.IsLayoutRequested; round++) {
				View.Measure (View.MeasureSpec.MakeMeasureSpec (Width, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec (Height, MeasureSpecMode.Exactly));
				View.Layout (0, 0, Width, Height);
				_Info.TreeObserver.DispatchOnGlobalLayout ();
			}
			var canvas = new Canvas (Bitmap.CreateBitmap (Width, Height, Bitmap.Config.Argb8888));
			_Drawing = true;
			try {
				if (View.Visibility == ViewStates.Visible)
					View.Draw (canvas);
			} finally {
				_Drawing = false;
			}
			LastFrame = canvas;
			return canvas;
		}

		/// <summary>How long a long tap holds the finger, in real time: past the views' long-press timeout and the app's own 1.5 s recognizers.</summary>
		public const long LongTapMillis = 2000;

		/// <summary>How many moves a drag or pinch sends, and the real time between two of them.</summary>
		public const int GestureSteps = 12;
		public const long GestureStepMillis = 16;

		void Send (long downTime, MotionEventActions action, int actionIndex, params (int id, float x, float y) [] pointers)
		{
			var e = MotionEvent.ObtainMulti (downTime, SystemClock.UptimeMillis (), action, actionIndex, pointers);
			e.SetRaw ();
			View.DispatchTouchEvent (e);
		}

		/// <summary>A finger down and up at (x, y) on the window, running the main looper between; a long tap holds it LongTapMillis of real time.</summary>
		public void Tap (float x, float y, bool longTap = false)
		{
			long down = SystemClock.UptimeMillis ();
			Send (down, MotionEventActions.Down, 0, (0, x, y));
			if (longTap)
				Looper.MainLooper.RunFor (LongTapMillis);
			else
				Looper.MainLooper.RunUntilIdle (0);
			Send (down, MotionEventActions.Up, 0, (0, x, y));
			Looper.MainLooper.RunUntilIdle (0);
		}

		/// <summary>One finger down at (x1, y1), moved to (x2, y2) in GestureSteps steps of real time, and lifted there.</summary>
		public void Drag (float x1, float y1, float x2, float y2)
		{
			long down = SystemClock.UptimeMillis ();
			Send (down, MotionEventActions.Down, 0, (0, x1, y1));
			for (int i = 1; i <= GestureSteps; i++) {
				Looper.MainLooper.RunFor (GestureStepMillis);
				float f = (float)i / GestureSteps;
				Send (down, MotionEventActions.Move, 0, (0, x1 + (x2 - x1) * f, y1 + (y2 - y1) * f));
			}
			Looper.MainLooper.RunFor (GestureStepMillis);
			Send (down, MotionEventActions.Up, 0, (0, x2, y2));
			Looper.MainLooper.RunUntilIdle (0);
		}

		/// <summary>
		/// Two fingers on either side of (x, y), 200 px apart, spread (factor &gt; 1) or closed to factor times
		/// that distance in GestureSteps steps of real time, then lifted: the second finger first.
		/// </summary>
		public void Pinch (float x, float y, float factor)
		{
			const float half = 100;
			long down = SystemClock.UptimeMillis ();
			Send (down, MotionEventActions.Down, 0, (0, x - half, y));
			Looper.MainLooper.RunUntilIdle (0);
			Send (down, MotionEventActions.PointerDown, 1, (0, x - half, y), (1, x + half, y));
			float d = half;
			for (int i = 1; i <= GestureSteps; i++) {
				Looper.MainLooper.RunFor (GestureStepMillis);
				d = half * (1 + (factor - 1) * i / GestureSteps);
				Send (down, MotionEventActions.Move, 0, (0, x - d, y), (1, x + d, y));
			}
			Looper.MainLooper.RunFor (GestureStepMillis);
			Send (down, MotionEventActions.PointerUp, 1, (0, x - d, y), (1, x + d, y));
			Send (down, MotionEventActions.Up, 0, (0, x - d, y));
			Looper.MainLooper.RunUntilIdle (0);
		}

		public void Detach ()
		{
			View.DispatchDetachedFromWindow ();
			View._Parent = null;
			_Info.TreeObserver.IsAlive = false;
		}
	}

	public class Window : Java.Lang.Object
	{
		public Window (View decorView) { DecorView = decorView; }
		public View DecorView { get; }
		public View CurrentFocus => DecorView.FindFocus ();
	}

	/// <summary>Builds views from layout ids: a layout is a factory the app registered under its id (what res/layout compiles to).</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly Dictionary<int, Func<Context, View>> _Layouts = new Dictionary<int, Func<Context, View>> ();

		public LayoutInflater (Context context) { Context = context; }

		public Context Context { get; }

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		public static void Register (int layoutId, Func<Context, View> create) => _Layouts [layoutId] = create;

		/// <summary>
		/// When root is given but attachToRoot is false, Android uses root to build the view's
		/// layout params. Here root is then ignored, and the view keeps whatever params its factory
		/// gave it.
		/// </summary>
		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			if (!_Layouts.TryGetValue (resource, out var create))
				throw new Android.Content.Res.Resources.NotFoundException ("Layout resource ID #0x" + resource.ToString ("x"));
			var view = create (Context);
			if (root != null && attachToRoot) {
				root.AddView (view);
				return root;
			}
			return view;
		}
	}

	public interface IMenuItem
	{
		string TitleFormatted { get; }
		int ItemId { get; }
	}

	public interface IMenu
	{
		IMenuItem Add (string title);
		int Size ();
		IMenuItem GetItem (int index);
	}

	sealed class Menu : Java.Lang.Object, IMenu
	{
		sealed class Item : Java.Lang.Object, IMenuItem
		{
			public string TitleFormatted { get; set; }
			public int ItemId { get; set; }
		}

		readonly List<IMenuItem> _Items = new List<IMenuItem> ();
		/// <summary>
		/// Android's Menu.Add (title) gives every such item the id 0 (Menu.None). Here each item's
		/// id is its index.
		/// </summary>
		public IMenuItem Add (string title)
		{
			var item = new Item { TitleFormatted = title, ItemId = _Items.Count };
			_Items.Add (item);
			return item;
		}
		public int Size () => _Items.Count;
		public IMenuItem GetItem (int index) => _Items [index];
	}

	internal static class MenuFactory
	{
		public static IMenu Create () => new Menu ();
	}
}

namespace Android.OS
{
	public interface IBinder { }

	public class Binder : Java.Lang.Object, IBinder { }
}

namespace Android
{
	/// <summary>The platform's resource ids (android.R).</summary>
	public static class Resource
	{
		public static class Id
		{
			public const int Content = 16908290;
		}

		public static class Attribute
		{
			public const int StateFocused = 16842908;
			public const int StateEnabled = 16842910;
			public const int StateChecked = 16842912;
			public const int StateSelected = 16842913;
			public const int StatePressed = 16842919;
			public const int StateActivated = 16843518;
		}
	}
}
