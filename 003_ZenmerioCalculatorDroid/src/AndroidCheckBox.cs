/*
 * Wraps an Android CheckBox as a native element bound to a model. Setting Model refreshes the
 * layout params and the checked state. A user click pushes the new checked state into the model
 * through IToggleable. Every constructor runs Initialize, which turns off focus and attaches the
 * click handler.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using System.Drawing;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidCheckBox : CheckBox, INativelySizedNativeElement
	{
		private IElement _Model;

		public AndroidCheckBox(Context context) : base (context)
		{
			this.Initialize ();
		}

		public AndroidCheckBox(Android.App.Fragment fragment) : this (fragment.Activity)
		{
			this.Initialize ();
		}

		public AndroidCheckBox(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
			this.Initialize ();
		}

		public AndroidCheckBox(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			this.Initialize ();
		}

		/// <summary>
		/// Model is assigned before Initialize, so its setter refreshes the view from the model
		/// before the click handler is attached.
		/// </summary>
		private AndroidCheckBox(Android.Content.Context context, IElement model) : base (context)
		{
			this.Model = model;
			this.Initialize ();
		}

		public InvalidationType PendingInvalidations { get; set; }

		/// <summary>
		/// Every assignment, including null from ClearModel, calls UpdateFromModel.
		/// </summary>
		public IElement Model {
			get
			{
				return _Model;
			}
			set
			{
				_Model = value;
				this.UpdateFromModel ();
			}
		}

		public IEnumerable<INativeElement> GetNativeElementChildren()
		{
			return new List<INativeElement> ();
		}

		public RectangleF GetArranged()
		{
			return this.GetAndroidArranged ();
		}

		protected override void OnDetachedFromWindow()
		{
			this.AndroidDisconnectModel ();

			base.OnDetachedFromWindow();
		}

		public IElement GetModel()
		{
			var result = this.Model;

			return result;
		}

		public void ClearModel()
		{
			this.Model = null;
		}

		public void Initialize()
		{
			this.Focusable = false;
			this.Click += ElementCheckBox_Click;
		}

		/// <summary>
		/// Checked already holds the toggled state when Click fires. Model must implement
		/// IToggleable, because the cast result is used without a check.
		/// </summary>
		void ElementCheckBox_Click(object sender, EventArgs e) 
		{
			var nowOn = this.Checked;

			var toggle = this.Model as IToggleable;
			toggle.SetOn (nowOn, true);
		}

		/// <summary>
		/// The inner call does not recurse: this explicit implementation is reachable only through
		/// the interface, so GetNativeSize resolves to another member.
		/// </summary>
		System.Drawing.SizeF INativelySizedNativeElement.GetNativeSize()
		{
			return this.GetNativeSize ();
		}

		/// <summary>
		/// A null or non-toggleable model leaves Checked unchanged.
		/// </summary>
		public void UpdateCheckedFromModel()
		{
			var model = this.Model;
			var toggle = model as IToggleable;
			if (toggle != null) {
				var on = toggle.GetOn ();
				this.Checked = on;
			}
		}

		public string ToShortString()
		{
			return this.ToAndroidShortString ();
		}
		public IEnumerable<object> GetTreeDescriptionChildren()
		{
			return this.GetAndroidChildren ();
		}

		public bool RequiresMainThreadForTreeDescription()
		{
			return false;
		}

		public void UpdateLayoutFromModel()
		{
			this.UpdateLayoutParamsFromModel ();
		}

		public void UpdateFromModel()
		{
			this.UpdateLayoutFromModel ();

			this.UpdateCheckedFromModel ();
		}

		public void UpdateVisibilityFromModel()
		{
			this.SetVisibilityFromModel ();
		}

		/// <summary>
		/// Unlike the scroll views, this invalidates directly. The call resolves to
		/// View.Invalidate(), not back to this explicit implementation.
		/// </summary>
		void IInvalidate.Invalidate(InvalidationType type)
		{
			this.Invalidate ();
		}

		/// <summary>
		/// Always creates a new view. Unlike the scroll views' GetOrCreate, it does not add the
		/// view to parent.
		/// </summary>
		public static AndroidCheckBox GetOrCreate(ViewGroup parent, IElement model)
		{
			var context = parent.Context;
			var result = new AndroidCheckBox (context, model);
			return result;
		}

		public bool GetOn()
		{
			var result = this.Checked;

			return result;
		}

		/// <summary>
		/// Reads and writes only the native state. Setting Checked from code does not raise Click,
		/// so SetOn does not update the model.
		/// </summary>
		public void SetOn (Boolean nowOn)
		{
			this.Checked = nowOn;
		}
	}
}
