/*
 * A drawer element that behaves as a button. Its touch overrides route to the ButtonTouches*
 * extension helpers in place of the DrawerElement handling, which stays reachable through the
 * CallBase* methods. A press or a long press runs PressAction with this element when one is set.
 * Interrupt support is inert: there is no timer to stop, no touch sequence counts as an interrupt,
 * and the depress action does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	public class ButtonDrawerElement:DrawerElement, IButtonElement, ICopyPaste
	{
		public ButtonDrawerElement (IElement parent, IDrawerModel model, IDrawer drawer, Action<ButtonDrawerElement> press) : base (parent, model, drawer)
		{
			PressAction = press;
		}

		public override ElementType GetElementType ()
		{
			return ElementType.Button;
		}

		public Action<ButtonDrawerElement> PressAction { get; set; }
		#region implemented abstract members of PressableElement

		/// <summary>
		/// A long press is handled exactly like a normal press.
		/// </summary>
		public void WasLongPressed ()
		{
			WasPressed ();
		}

		public void WasPressed ()
		{
			// The delegate is copied to a local before the null check, so a reassignment of
			// PressAction between the check and the call cannot lead to invoking null.
			var press = PressAction;
			if (press != null) {
				press (this);
			}
		}

		#endregion

		public override SizeF DoUnadjustedMeasure (SizeF internalAvailable)
		{
			return base.DoUnadjustedMeasure (internalAvailable);
		}

		public override LinearMeasure MinWidth {
			get {
				return base.MinWidth;
			}
			set {
				base.MinWidth = value;
			}
		}

		/// <summary>
		/// These expose the DrawerElement touch behaviour that the overrides below replace with
		/// button handling.
		/// </summary>
		public bool CallBaseTouchesBegan (List<PointF> locationsOfSortedTouches)
		{
			return base.TouchesBegan (locationsOfSortedTouches);
		}

		public bool CallBaseTouchesMoved (List<PointF> locationsOfSortedTouches)
		{
			return base.TouchesMoved (locationsOfSortedTouches);
		}

		public bool CallBaseTouchesEnded (List<PointF> locationsOfSortedTouches)
		{
			return base.TouchesEnded (locationsOfSortedTouches);
		}

		public void CallBaseTouchesCancelled (List<PointF> locationsOfSortedTouches)
		{
			base.TouchesCancelled (locationsOfSortedTouches);
		}

		public override bool TouchesBegan (List<PointF> locationsOfSortedTouches)
		{
			return this.ButtonTouchesBegan (locationsOfSortedTouches);
		}

		public override bool TouchesMoved (List<PointF> locationsOfSortedTouches)
		{
			return this.ButtonTouchesMoved (locationsOfSortedTouches);
		}

		public override bool TouchesEnded (List<PointF> locationsOfSortedTouches)
		{
			return this.ButtonTouchesEnded (locationsOfSortedTouches);
		}
		public override void TouchesCancelled (List<PointF> locationsOfSortedTouches)
		{
			this.ButtonTouchesCancelled (locationsOfSortedTouches);
		}
		public bool TouchesInProgress { get; set; }
		public void StopInterruptTimer ()
		{
		}
		public bool GetCurrentTouchSequenceHandledAsInterrupt ()
		{
			return false;
		}
		/// <summary>
		/// Read-only, and it returns a no-op each time.
		/// </summary>
		public Action<IButtonElement> DepressAction {
			get {
				return ActionFactory.TypedNoOp<IButtonElement>;
			}
		}
	}
}
