/*
 * Draws a matrix as one content element set between a pair of open square brackets. The child is
 * built from the state's ContentState. The element's own size is exactly the child's measured
 * size, and the brackets are painted into the padding around it. An update swaps in the new
 * MatrixExpressionUIState and hands its ContentState down to the child. Touches never place the
 * cursor here; the cursor frame comes from the single child.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core
{
	public class MatrixExpressionElement : ExpressionContentElement
	{

		/// <summary>
		/// Falls back to red when no UI state is set, so brackets still draw before the first
		/// update.
		/// </summary>
		public Color BracketColor => ExpressionUIState?.GetTextColorViaSS() ?? Color.Red;

		/// <summary>
		/// The matrix's content, drawn between the brackets.
		/// </summary>
		public ExpressionContentElement ContentElement { get; private set; }




		public override float GetMinAscent()
		{
			return float.NaN;
		}
		public override float GetMinDescent()
		{
			return float.NaN;
		}
		public override ThicknessF GetPadding()
		{
			var state = GetExpressionUIState();
			// Gives zero padding when the check fails, and DrawBrackets then collapses to two bare
			// vertical lines on the content edges.
			return state.ReturningNullCheck()
				? state.GetPaddingViaSS() : ThicknessF.Zero;
		}

		public MatrixExpressionElement(IElement parent, MatrixExpressionUIState state, ICurrentExpressionContext context) : base(parent, state, context)
		{
			var contentState = state.ContentState;
			// The child takes this element as parent, so DoGetDefaultChildren and the cursor frame
			// both see it as the only descendant.
			var content = ExpressionElementFactories.DefaultExpressionContentElement(this, contentState, context);
			ContentElement = content;
		}




		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield return ContentElement;
		}


		public override TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
		{
			return TouchToCursorInfos.None();
		}

		public override RectangleF GetCursorFrame(bool adjustForMyPadding)
		{
			IEnumerable<IExpressionElement> descendants = Enumerables.Singleton(ContentElement);
			return this.GetDescendantCursorFrame(descendants, adjustForMyPadding);
		}


		public override bool CanUpdate(IExpressionUIState state)
		{
			return state is MatrixExpressionUIState;
		}
		public void PrepareUpdate(MatrixExpressionUIState state, InvalidationTime invalidate)
		{
			ExpressionUIState = state;
			ContentElement.PrepareUpdate(state.ContentState, invalidate);
		}
		/// <summary>
		/// Forwards to the typed overload; CanUpdate reports which states this element accepts.
		/// </summary>
		public override void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
		{
			var casted = state as MatrixExpressionUIState;
			PrepareUpdate(casted, invalidate);
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			ContentElement.Arrange(internalSize);
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
		{
			// Relies on the child having been measured first, because it returns the child's
			// Measured size unchanged.
			return ContentElement.Measured;
		}

		/// <summary>
		/// Draws one open path: a serif along y1 from xEndpoints to xVerticalLine, the vertical
		/// stroke down to y2, then a serif back to xEndpoints. The bracket opens toward whichever
		/// side xEndpoints lies on.
		/// </summary>
		public void DrawBracket(GraphicsContext g, float xEndpoints, float xVerticalLine, float y1, float y2)
		{
			g.MoveTo(xEndpoints, y1);
			g.LineTo(xVerticalLine, y1);
			g.LineTo(xVerticalLine, y2);
			g.LineTo(xEndpoints, y2);
			g.DrawPath();
		}

		public void DrawBrackets(GraphicsContext g)
		{
			var padding = this.GetPadding();
			float left = (float)padding.Left;
			float top = (float)padding.Top;
			float right = (float)padding.Right;
			float bottom = (float)padding.Bottom;

			// Each bracket stroke sits halfway into its padding strip; with a left padding of 8,
			// n2 is 4, so the left stroke is at x = -4 and its serifs reach x = 0.
			float n2 = FloatAdditions.RoundToFloat(left / 2);
			float m2 = FloatAdditions.RoundToFloat(top / 2);
			float o2 = FloatAdditions.RoundToFloat(bottom / 2);
			float p2 = FloatAdditions.RoundToFloat(right / 2);

			float height = (float)this.InternalArrangedHeight();
			float width = (float)this.InternalArrangedWidth();
			
			// The vertical extent runs from -o2 to height + m2, overshooting the content by half
			// paddings at both ends. The left bracket's serifs end at the content's left edge (0),
			// and the right bracket's serifs start at its right edge (width).
			float n = height + m2;
			float o = -o2;
			float p = 0;
			float q = -n2;
			float r = width;
			float s = width + p2;

			g.SetStrokeWidthCM(0.03f);
			Color color = BracketColor;
			g.SetColor(color);
			DrawBracket(g, p, q, n, o);
			DrawBracket(g, r, s, n, o);
		}
		public override void LocalDraw(GraphicsContext g)
		{
			DrawBrackets(g);
		}


	}

}
