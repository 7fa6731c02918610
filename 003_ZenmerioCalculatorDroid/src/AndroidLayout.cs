using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.App;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Views.InputMethods;
using System.Drawing;
using Splat;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Zenmerio.Common;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Maths;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// Varies of ways that a model client can be updated.
	/// </summary>
	public enum AndroidModelUpdateType {
		None = 0,
		/// <summary>
		/// All covers every bit this enum can hold, so it is compared for equality and not tested
		/// as a flag.
		/// </summary>
		All = 0xffff,   //everything this method is capable of.   Mainly use in new object creation.
		Update_Visibility = 1,
		Update_Background = 2,
		/// <summary>
		/// Visibility and background only; layout parameters are left as they are.
		/// </summary>
		AllButLayout = Update_Visibility | Update_Background      //changes you can make quickly.
	}

	/// <summary>
	/// Android layout - subclass that facilitates the conversion of our portable elements into Android User
	/// Interface elements.   This is the new Layout object that can use any of our View objects.
	/// 
	/// The actual Layout may choose to utilize a ViewGroup for more complex Elements, but ideally, it will
	/// display the images and text contents of Elements.
	/// </summary>
	public class AndroidLayout : AndroidMutableElementParentLayout, INativeContainerElement<View, ViewGroup>, IGetModel<IElement>, IFocusableNativeElement, IPressableNativeElement, IRecycleView, INativeCopyPasteElement
	{
		/// <summary>
		/// Maps Android pointer ids to the point where each finger went down, so every finger can
		/// be followed in multi-touch.
		/// </summary>
		private Dictionary<int, PointF> mActivePointers;	//we need this to track multiple finger motions.

		public AndroidLayout(Context context) : base(context)
		{
			SyncModel ();
		}

		public AndroidLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			SyncModel ();
		}

		public AndroidLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			SyncModel ();
		}

		public AndroidLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
			SyncModel ();
		}

		/// <summary>
		/// Create the instance of AndroidLayout by itself
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="model">Model.</param>
		public AndroidLayout(Context context, IElement model) : base(context)
		{
			// Set directly because SetModel's update would need a model that the base constructor
			// has not yet seen.
			_Model = model;

			this.UpdateFromModel (AndroidModelUpdateType.All);
		}

		/// <summary>
		/// Tries to hide system keyboard.
		/// </summary>
		/// <returns><c>true</c>, if hide system keyboard was tryed, <c>false</c> otherwise.</returns>
		public bool TryHideSystemKeyboard()
		{
			bool result = this.ForceHideKeyboard ();

			return result;
		}

		/// <summary>
		/// Raises the detached from window event.
		/// </summary>
		protected override void OnDetachedFromWindow ()
		{
			// Recycling happens before the base detach, while the context is still reachable.
			this.Recycle ();
			base.OnDetachedFromWindow ();
		}

		//WARN: To avoid problems with pools not being common across Contexts...
		private static Context _PoolContext { get; set;}

		/// <summary>
		/// Pooled views belong to one context, so a new context empties the pool before any view of
		/// it is kept.
		/// </summary>
		private static void ClearPool (Context newContext)
		{
			_Pool.Clear ();
			_PoolContext = newContext;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="AndroidLayout"/> recycling broken.
		/// </summary>
		/// <value><c>true</c> if recycling broken; otherwise, <c>false</c>.</value>
		private static bool RecyclingBroken { get; set;}

		#region IRecycView implementation

		/// <summary>
		/// Tests whether Recycling can occur at the moment or not, if so, the return value already has done all
		/// processing needed to do the Recycling when called a second time.
		/// </summary>
		public RecyclingResult CanRecycle()
		{
			bool broken = RecyclingBroken;
			if(broken) {
				return RecyclingResult.NotRecycled;
			} else {
				return RecyclingResult.Recycled;
			}
		}

		/// <summary>
		/// The real work of Recycling.
		/// </summary>
		public RecyclingResult Recycle()
		{
			RecyclingResult result = RecyclingResult.NotRecycled;	//try that first I guess.

			bool recyclingBroken = RecyclingBroken;
			if(!recyclingBroken)  {
				string debug = string.Empty;
				try {
					result = RecyclingResult.Recycled;

					var parentActivity = base.Context;
					debug += "ctx";
					// Only a change of context clears the pool and resets this view; with the same
					// context nothing is disposed here.
					if(parentActivity != null && parentActivity != _PoolContext) {
						ClearPool (parentActivity);

						lock (_Pool) if (!_Pool.Contains (this)) _Pool.Add (this);
						this.Reset (); //Reset or clear our model...
						base.Left = 0;	//debug - see if there is a layout hidden like this
						base.Right = 0;
						debug += "done";
					}

				} catch(System.Exception ex) {
					string error = ex.EverythingDebugString ();

					// Any failure turns recycling off for every AndroidLayout for the rest of the
					// process.
					result = RecyclingResult.NotRecycled;	//don't try again
					RecyclingBroken = true;	//stop trying to recycle if something is wrong.
				}
			}

			// When recycling is off, the model link is cut and this view is removed from the pool
			// so it is never handed out again.
			if (result == RecyclingResult.NotRecycled) {
				try {
					//Dispose of the x-ref object holding a reference to us (mainly for release experience)
					this.Reset ();
					if(_Pool.Contains (this)) {
						_Pool.RemoveAll ((AndroidLayout layout) => {
							return layout == this;
						});
					}
				} catch (System.Exception ex) {
					//BANG ... something strange happened when cleaning up the Reset?
					string stack = "Reset failed";
				}
			}

			return result;
		}

		/// <summary>
		/// Reset or clear our model...
		/// </summary>
		public void Reset ()
		{
			this.AndroidDisconnectModel ();
		}

		#endregion

		#region IInvalidate implementation

		void IInvalidate.Invalidate (InvalidationType type)
		{
			this.PostMainThreadInvalidate (type);
		}

		public InvalidationType PendingInvalidations { get; set; }

		#endregion

		#region IPressable implementation
		public void WasPressed()
		{
			var view = this.Model;
			var viewAsPressable = view as IPressable;
			if (viewAsPressable != null) {
				viewAsPressable.WasPressed ();
			}
		}

		public void WasPressed (object sender, EventArgs e)
		{
			this.WasPressed ();
		}

		public bool AcceptsTouches
		{
			get {
				var model = this.Model;
				bool result = model is IPressable;
				return result;
			}
		}

		public void WasLongPressed()
		{
			var view = this.Model;
			var viewAsPressable = view as IPressable;
			if (viewAsPressable != null) {
				viewAsPressable.WasLongPressed ();
			}
		}

		public void WasLongPressed (object sender, EventArgs e)
		{
			// The finger's release then ends the touch sequence as cancelled, so no short press follows.
			mLongPressed = true;
			this.WasLongPressed ();
		}

		bool mLongPressed;

		public void SetTouchBounds(View child, RectangleF bounds)
		{
			var rect = bounds.ToRect ().ToNative ();
			var touchDelegate = new TouchDelegate (rect, child);

			var model = ((INativeElement)child).GetModel ();

			this.TouchDelegate = touchDelegate;
		}
		#endregion

		#region INativeCopyPasteElement implementation
		/// <summary>
		/// The platform's popup menu on this view, one item for each edit action the model can perform;
		/// an item performs its action through the phone's clipboard.
		/// </summary>
		public void ShowCopyPasteMenu(RectangleF rect)
		{
			var model = this.Model;
			var menu = new PopupMenu (Context, this);
			menu.AddEditActions (model);
			menu.MenuItemClick += (sender, e) => {
				EditAction action;
				if (Enum.TryParse (e.Item.TitleFormatted.ToString (), out action)) {
					model.Perform (model, action);
				}
			};
			menu.DismissEvent += (sender, e) => model.EditMenuStateChanged (false);
			menu.Show ();
		}
		#endregion

		/// <summary>
		/// Raises the touch event event.
		/// </summary>
		/// <param name="ev">Ev.</param>
		public override bool OnTouchEvent (MotionEvent ev)
		{
			bool handled = false;

			var model = this.Model;
			// ActionIndex names the pointer that caused this event, which matters only for Down/Up
			// events.
			var value = ev.ActionIndex;
			var id = ev.GetPointerId(value);

			switch (ev.ActionMasked) {
			case MotionEventActions.Down:
			case MotionEventActions.PointerDown:
				{	//one (or more) fingers down!

					//record the finger down events, and on up events, remove the item from the list.
					var finger = ev.GetPoint(value);
					if (ev.ActionMasked == MotionEventActions.Down)
						mLongPressed = false;

					if (mActivePointers == null) {
						mActivePointers = new Dictionary<int, PointF> ();
					}
					// A repeated down for the same id overwrites the stored point.
					mActivePointers [id] = finger;

					var screenPoints = new List<PointF> ();
					var count = ev.PointerCount;
					for (int i = 0; i < count; ++i) {
						var iId = ev.GetPointerId (i);

						// Every pointer still on screen must have been recorded on its own down
						// event, or this lookup throws.
						screenPoints.Add (mActivePointers [iId]);
					}

					// The model must implement ITouchHandler; the cast throws for any other model.
					handled = ((ITouchHandler)model).TouchesBegan (screenPoints);
				}
				break;
			case MotionEventActions.Move:
				{
					//only send updates for things we know about
					var screenPoints = new List<PointF> ();
					var count = ev.PointerCount;
					for (int i = 0; i < count; ++i) {
						var iId = ev.GetPointerId (i);
						// Pointers whose down was never seen are left out of the move.
						if (mActivePointers.ContainsKey (iId)) {
							var currentScreenPoint = ev.GetPoint (i);
							screenPoints.Add (currentScreenPoint);
						}
					}

					handled = ((ITouchHandler)model).TouchesMoved (screenPoints);

				}
				break;
			case MotionEventActions.Up:
			case MotionEventActions.PointerUp:
				{
					//primary and non-primary pointer up; could be up to N of these...
					var screenPoints = new List<PointF> ();
					var count = ev.PointerCount;
					for (int i = 0; i < count; ++i) {
						var iId = ev.GetPointerId (i);
						var original = mActivePointers [iId];
						screenPoints.Add (ev.GetPoint (i));
					}
					// Only the pointer that went up is forgotten; the others stay tracked.
					mActivePointers.Remove (id);

					if (mLongPressed) {
						mLongPressed = false;
						((ITouchHandler)model).TouchesCancelled (screenPoints);
						handled = true;
					} else {
						handled = ((ITouchHandler)model).TouchesEnded (screenPoints);
					}
				}
				break;
			case MotionEventActions.Cancel:
				{
					var screenPoints = new List<PointF> ();
					((ITouchHandler)model).TouchesCancelled (screenPoints);
				}
				break;

			}

			// Unhandled events fall through to the base view so clicks and long clicks still fire; a
			// pressable model's events go there as well, for its long click (its presses come from its touches).
			if (!handled || model is IPressable) {
				handled = base.OnTouchEvent (ev) || handled;
			}

			return handled;
		}

		protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			try {
				base.OnLayout (changed, left, top, right, bottom);
			} catch (System.Exception e) {
				//do nothing - better than crashing
			}

			if (changed) {
				// A changed frame asks for a redraw, since OnDraw checks the position against the
				// model.
				this.Invalidate ();	//requeue for a new draw next cycle
			}
		}

		/// <summary>
		/// Syncs this instance with its model, which might have changed properties like Background since the last time
		/// it was bound.
		/// </summary>
		void SyncModel()
		{
			var model = GetModel ();
			// Views default to not drawing, so drawing must be switched on for the model's OnDraw
			// to run.
			if (model.GetCanDraw ()) {
				this.SetWillNotDraw (false);	//Account for changes in the binding around drawing.
			}

			//Add and remove the pressed events, using this convenient spot that's likely to be called only when has-to-be.
			Click -= WasPressed;
			LongClick -= WasLongPressed;

			// A press reaches the model through its touches (ButtonTouchesEnded), so only the long click is hooked.
			bool accepts = model is IPressable;
			if (accepts) {
				this.LongClick += WasLongPressed;
			}

			this.InitializeVisibilityFromModel ();
		}

		protected override void OnDraw (Android.Graphics.Canvas canvas)
		{
			var model = this.Model;
			if (model != null && model.HasLayout) {

				// Drawing is skipped unless the view is less than one pixel away from the model's
				// arranged position, so a view mid-move draws nothing stale.
				var dX = System.Math.Abs (base.Left - model.Arranged.Left);
				if (dX < 1) {
					var dY = System.Math.Abs (base.Top - model.Arranged.Top);
					if (dY < 1) {
						var iGraphicsContext = new AndroidGraphics (canvas);
						model.Draw (iGraphicsContext);
					}
				}
			}
		}

		private void SetModel(IElement model, AndroidModelUpdateType updateType)
		{
			_Model = model;
			this.UpdateFromModel (updateType);
		}

		/// <summary>
		/// Retrieve an available layout (or create it), connecting the model to the layout and getting it ready to display
		/// </summary>
		/// <returns>The or create.</returns>
		/// <param name="model">Model.</param>
		public static AndroidLayout GetOrCreate(ViewGroup parent, IElement model)
		{
			AndroidLayout result = null;

			ViewGroup.LayoutParams existingLayoutParams = null;

			var parentContext = parent.Context;
			// Pooled views are taken only when the parent has the same context as the pool.
			if (parentContext == _PoolContext) {

				//see what we can pull off the pool by how much we have...
				lock (_Pool) {

					if (_Pool.Count > 0) {

						result = _Pool[0];
						_Pool.RemoveAt (0);
						// A pooled view may still sit in an old parent or keep children, and both
						// must be cleared before it is added again.
						result.RemoveFromHierarchy ();
						result.RemoveAllViews ();
						// Layout is left out because the parameters are set below from the model.
						result.SetModel (model, AndroidModelUpdateType.AllButLayout);

						//Get the LayoutParams of this thing... reuse it if we can?   Size will be the same.
						existingLayoutParams = result.LayoutParameters;

						result.Invalidate ();	//invalidate it so the draw code gets called on next update
					}
				}
			}

			if (result == null) {
				result = new AndroidLayout (parentContext, model);
			}

			// Runs for both new and pooled views, so click handlers and drawing follow the new
			// model.
			result.SyncModel ();

			var layoutParams = FrameLayoutParamsAdditions.FromElement (model, existingLayoutParams);

			parent.AddView (result, layoutParams);

			return result;
		}

		/// <summary>
		/// Called when [create input connection]... we will handle the property before it goes "up" as an invalid key combination.
		/// Steal input back if needed.
		/// </summary>
		/// <returns>The custom input connection.</returns>
		/// <param name="outAttrs">Out attrs.</param>
		public override IInputConnection OnCreateInputConnection (EditorInfo outAttrs)
		{

			var viewBindable = this.GetModel();

			var viewAsHandleSystemKeypress = viewBindable as IHandleSystemKeypress;

			// Key presses go to the model only when it implements IHandleSystemKeypress.
			var textInputConnection = new TextInputConnection (this, true, viewAsHandleSystemKeypress);
			return textInputConnection; 
		}

		#region IBindableNativeElement implementation

		/// <summary>
		/// Gets or sets the bindable.   This is not structured as customary .net or iOS
		/// </summary>
		/// <value>The model.</value>
		IElement _Model;

		/// <summary>
		/// Gets the model.
		/// </summary>
		/// <returns>The model.</returns>
		public IElement Model { get  {
				return _Model;
			} }

		/// <summary>
		/// Gets the model.
		/// </summary>
		/// <returns>The model.</returns>
		public  IElement GetModel ()
		{
			return this.Model;
		}
		
		/// <summary>
		/// Clears the model.
		/// </summary>
		public  void ClearModel ()
		{
			this.SetModel (null, AndroidModelUpdateType.None);
		}

		/// <summary>
		/// Updates the visible OR used values for each layout properties.
		/// </summary>
		public void UpdateLayoutFromModel ()
		{
			this.UpdateLayoutParamsFromModel ();
		}

		/// <summary>
		/// Updates the background and other things based on which things are known to be changing
		/// </summary>
		/// <param name="updateType">Update type.</param>
		private void UpdateFromModel (AndroidModelUpdateType updateType)
		{
			if (updateType != AndroidModelUpdateType.None) {
				var model = this.Model;
				if (model != null) {

					this.UpdateBackgroundColorFromModel ();

					// Layout parameters are redone only for All, which is used when the view is
					// new.
					if (updateType == AndroidModelUpdateType.All) {
						this.UpdateLayoutFromModel ();
					}

					if (model.GetWantsSystemKeyboard ()) {
						// Posted so the keyboard change runs after the view is attached and laid
						// out.
						this.Post (() => {
							this.UpdateSystemKeyboardFromModel ();
						});
					}
				}
			}
		}

		/// <summary>
		/// Updates the visibility based on the model property value
		/// </summary>
		public void UpdateVisibilityFromModel ()
		{
			this.SetVisibilityFromModel ();
		}

		#endregion

		#region INativeContainerElement implementation

		/// <summary>
		/// Pools the recently freed objects to avoid thrashing garbage collector...
		/// </summary>
		private static List<AndroidLayout> _Pool = new List<AndroidLayout> ();

		#endregion
	}
}
