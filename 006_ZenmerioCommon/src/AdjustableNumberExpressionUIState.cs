/*
 * Holds an integer model value plus a function that maps it to the double shown in an expression.
 * Adjusting the value by a delta updates it and then fires the notify callback. Display, copy and
 * debug text all come from GetValue and are formatted with one decimal place. Drawing, measuring
 * and bounds are handed to whichever drawer the FamilyDrawer picks for this state. Cloning shares
 * the same getter and notify delegates with the source.
 */
using System;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using Zenmerio.Common.Maths.DisplayStrings;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Common
{
	public class AdjustableNumberExpressionUIState:AbstractExpressionUIState, IGetValue<double>
	{
		public int ModelValue { get; set; }
		public Func<int,double> ValueGetter { get; set; }

		/// <summary>
		/// Reads ModelValue once and maps it through ValueGetter. For example, a getter of m =&gt;
		/// m * 0.5 turns a model value of 3 into 1.5.
		/// </summary>
		public double GetValue ()
		{
			var model = ModelValue;
			return ValueGetter (model);
		}
		public string GetDisplayString ()
		{
			// The formatting options ask for one decimal place even when the mapped value is
			// whole.
			return GetValue ().DisplayString (DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces (1));
		}

		public AdjustableNumberExpressionUIState (int modelValue, Func<int,double> valueGetter, Action notify)
		{
			ModelValue = modelValue;
			ValueGetter = valueGetter;
			Notify = notify;
		}

		/// <summary>
		/// Copies the model value and reuses both delegates, so a clone reports changes through the
		/// same notify callback as its source.
		/// </summary>
		public AdjustableNumberExpressionUIState (AdjustableNumberExpressionUIState other)
		{
			ModelValue = other.ModelValue;
			ValueGetter = other.ValueGetter;
			Notify = other.Notify;
		}
		public Action Notify { get; set; }
		/// <summary>
		/// The model changes before the callback runs, so the callback sees the new value. A delta
		/// of -2 on a value of 5 leaves 3.
		/// </summary>
		public void ChangeModelValue (int delta)
		{
			ModelValue += delta;
			Notify.SafeInvoke(ErrorHandling.None);
		}

		public override ExpressionUIStateType StateType {
			get {
				return ExpressionUIStateType.AdjustableNumber;
			}
		}

		public override AbstractExpressionUIState CloneExpressionUIState ()
		{
			return new AdjustableNumberExpressionUIState (this);
		}

		public override string CopyText ()
		{
			return GetDisplayString ();
		}

		/// <summary>
		/// This state has no editable child.
		/// </summary>
		public override IExpressionUIState GetEditingChild ()
		{
			return null;
		}

		public override string GetLocalBriefDescriptor ()
		{
			return "A";
		}

		public override bool ResolveDraw (GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
		{
			return drawer.GetDrawer (this).DrawImplementation (g, rect, this);
		}

		public override SizeF ResolveDoUnadjustedMeasure (SizeF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer (this).DoUnadjustedMeasureImplementation (available, this);
		}

		public override RectangleF ResolveGetDrawingBounds (RectangleF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer (this).GetDrawingBoundsImplementation (available, this);
		}

		public override string ToDebugString ()
		{
			return string.Format ("Adj {0}", GetDisplayString ());
		}

		public override string ToShortString ()
		{
			return ToDebugString ();
		}

		public override IEnumerable<object> GetTreeDescriptionChildren ()
		{
			yield break;
		}
	}
}
