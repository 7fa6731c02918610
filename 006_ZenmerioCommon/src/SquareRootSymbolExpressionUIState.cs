/*
 * A symbol state for the radical sign, sized from the style sheet font. It first measures 0.6
 * times the point size wide and 0.2 times high, then takes the whole container size on remeasure.
 * Drawing traces the tick and the slanted strokes within the symbol width and extends the top bar
 * across the full rectangle width.
 */
using System.Collections.Generic;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Common
{
	class SquareRootSymbolExpressionUIState: SymbolExpressionUIState
	{
		public SquareRootSymbolExpressionUIState ()
		{
		}

		public override AbstractExpressionUIState CloneExpressionUIState ()
		{
			return new SquareRootSymbolExpressionUIState ();
		}

		public override string CopyText ()
		{
			return "Sqrt";
		}

		public override string GetLocalBriefDescriptor ()
		{
			return "q";
		}

		public float MeasuredWidth ()
		{
			float fontSize = this.GetFontViaSS ().GetPointSize ();
			return 0.6f * fontSize;
		}

		public float MeasuredHeight ()
		{
			float fontSize = this.GetFontViaSS ().GetPointSize ();
			return 0.2f * fontSize;
		}

		public override System.Drawing.SizeF ResolveDoUnadjustedMeasure (System.Drawing.SizeF available, FamilyDrawer drawer)
		{
			return new System.Drawing.SizeF (MeasuredWidth (), MeasuredHeight ());
		}

		public override System.Drawing.SizeF ResolveRemeasure (System.Drawing.SizeF initialMeasuredSize, System.Drawing.SizeF containerArrangingSize)
		{
			return containerArrangingSize;
		}

		/// <summary>
		/// Coordinates are relative to 0,0 rather than to the rectangle's origin.
		/// </summary>
		public override bool ResolveDraw (GraphicsContext g, System.Drawing.RectangleF rect, FamilyDrawer drawer)
		{
			var width = rect.Width;
			var height = rect.Height;
			var lineWidth = this.GetFontViaSS ().GetPointSize () * 0.08f;
			var symbolWidth = MeasuredWidth ();
			g.SetStrokeWidth (lineWidth);
			g.SetColor (TextColor);
			// For example, with height 50 and a 20 point font (symbol width 12, stroke 1.6), the
			// tick runs from (0,40) to (1.2,35). The next stroke runs from (1.32,35) to (3.96,50),
			// then up to (12,1.6), and the bar continues to the rectangle's width.
			g.DrawLine (0, 0.8f * height, 0.1f * symbolWidth, 0.7f * height);
			g.DrawLine (0.11f * symbolWidth, 0.7f * height, 0.33f * symbolWidth, height);
			g.DrawLine (0.33f * symbolWidth, height, symbolWidth, lineWidth);
			g.DrawLine (symbolWidth, lineWidth, width, lineWidth);
		    return true;
		}

		public override string ToDebugString ()
		{
			return "sqrt symbol";
		}

		public override string ToShortString ()
		{
			return "sqrt";
		}

		public override IEnumerable<object> GetTreeDescriptionChildren ()
		{
			yield break;
		}
	}
}
