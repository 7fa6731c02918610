/*
 * Nailed state: a wrapper that holds one content state together with the nail that places it on a
 * nailable parent, plus an optional separate nail for arranging. Setting ContentState makes the
 * wrapper the content's parent. Copy text, debug text, drawing, measuring and drawing bounds are
 * all passed on to the content, and measuring uses the content's size including padding.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Nailing;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public class NailedExpressionUIState : AbstractExpressionUIState
	{
		#region Client Area

		public NailedExpressionUIState()
		{
		}

		/// <summary>
		/// Passes the same content object rather than a copy, and the content setter then makes the
		/// new wrapper its parent.
		/// </summary>
		public NailedExpressionUIState(NailedExpressionUIState cloneMe) : this(cloneMe.ContentState,
			cloneMe.MeasureNail, cloneMe.ArrangeNail)
		{
		}

		public override string ToString()
		{
			return ObjectNamer.GetTypeNameWithoutBacktick(this) + " " + ContentState.ToString();
		}

		public override string ToShortString()
		{
			return "Nailed";
		}
		
		public override IEnumerable<object> GetTreeDescriptionChildren()
		{
			yield return ContentState;
		}

		public override IStyleSheet GetStyleSheet()
		{
			var result = base.GetStyleSheet();
			return result;
		}

		public float GetMinAscent()
		{
			return float.NaN;
		}

		public float GetMinDescent()
		{
			return float.NaN;
		}
		
		#endregion Drawing

		#region Editing

		public Nail MeasureNail { get; set; }
		public Nail ArrangeOverrideNail { get; set; }

		/// <summary>
		/// Arranging uses the override nail when one was given and otherwise falls back to the
		/// measuring nail.
		/// </summary>
		public Nail ArrangeNail => ArrangeOverrideNail ?? MeasureNail;

		public IExpressionUIState ContentState
		{
			get { return _ContentState; }
			set
			{
				// A null content is stored without any parent call.
				value?.SetParent(this);
				_ContentState = value;
			}
		}

		//--------------------------------------------------------root----------------------------

		private IExpressionUIState _ContentState;

		#endregion Editing State

		public override ExpressionUIStateType StateType =>
			ExpressionUIStateType.Nailed;

		#region Constructors

		public NailedExpressionUIState(
			IExpressionUIState content,
			Nail nail,
			Nail arrangeOverrideNail = null)
		{
			MeasureNail = nail;
			ContentState = content;
			ArrangeOverrideNail = arrangeOverrideNail;
		}

		#endregion Constructors

		#region Variants

		public override AbstractExpressionUIState CloneExpressionUIState()
		{
			// Deep-copies the content and keeps both nails.
			var result = new NailedExpressionUIState(ContentState.CloneExpressionUIState(), MeasureNail, ArrangeOverrideNail);
			return result;
		}

		public override IExpressionUIState GetEditingChild()
		{
			return null;
		}

		public override string CopyText()
		{
			return ContentState.CopyText();
		}

		public override string ToDebugString()
		{
			return ContentState.ToDebugString();
		}

		public override string GetLocalBriefDescriptor()
		{
			return "N";
		}

		#endregion Variants

		//--------------------------------------------Drawer---------------------------------------------------

		#region Drawing

		public override bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
		{
			return ContentState.ResolveDraw(g, rect, drawer);
		}

		public override SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
		{
			// Keeps only the size of the padded measurement and drops its position.
			return ContentState.ResolveDoMeasureIncludingPadding(available, drawer).Size;
		}

		public override RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
		{
			return ContentState.ResolveGetDrawingBounds(available, drawer);
		}

		#endregion Drawing
	}

	public static class NailedExpressionUIStates
	{
		public static NailedExpressionUIState WithContent(
			IExpressionUIState content,
			Nail nail,
			Nail arrangeOverrideNail = null)
		{
			return new NailedExpressionUIState(content.RowIfNeededSingleton(), nail, arrangeOverrideNail);
		}
	}
}
