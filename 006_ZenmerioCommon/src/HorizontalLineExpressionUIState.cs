/*
 * A symbol state drawn as a horizontal line across the vertical middle of its rectangle. It first
 * measures as 3 mm by 0.8 mm on screen. On remeasure it stretches to the container's width plus
 * its style-sheet padding and keeps the measured height. Stroke width and colour come from the
 * style sheet's font size and text colour.
 */
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Common
{
	class HorizontalLineExpressionUIState: SymbolExpressionUIState
	{
		public HorizontalLineExpressionUIState ()
		{
		}

		public override AbstractExpressionUIState CloneExpressionUIState ()
		{
			return new HorizontalLineExpressionUIState ();
		}

		public override string CopyText ()
		{
			return "/";
		}

		public override string GetLocalBriefDescriptor ()
		{
			return "_";
		}

		public override System.Drawing.SizeF ResolveDoUnadjustedMeasure (System.Drawing.SizeF available, FamilyDrawer drawer)
		{
			return new System.Drawing.SizeF (
				Screen.MainScreen.ScreenMM (3f),
				Screen.MainScreen.ScreenMM (0.8f)
			);
		}

		public override System.Drawing.SizeF ResolveRemeasure (System.Drawing.SizeF initialMeasuredSize, System.Drawing.SizeF containerArrangingSize)
		{
			// Logs the width change once, prefixed with an asterisk when CommonDebug.Flag is set.
			CommonDebug.LogLineOnce (
				CommonDebug.Flag ? "*" : "", this.DebugName (),
				initialMeasuredSize.Width, "=>",
				containerArrangingSize.Width
			);
			// For example, a container width of 40 plus a padding LinearWidth of 4 gives 44, while
			// the height stays at the initial 0.8 mm value.
			return new System.Drawing.SizeF ((float)(containerArrangingSize.Width + this.GetPaddingViaSS ().LinearWidth ()), initialMeasuredSize.Height);
		}

		public override bool ResolveDraw (GraphicsContext g, System.Drawing.RectangleF rect, FamilyDrawer drawer)
		{
			// The line is 8% of the font size thick, so a 20 point font gives a stroke of 1.6.
			var lineWidth = this.GetFontViaSS ().GetPointSize () * 0.08f;
			g.SetStrokeWidth (lineWidth);
			g.SetColor (this.GetTextColorViaSS ());
			g.DrawLine (rect.X, rect.YMid (), rect.Right, rect.YMid ());
		    return true;
		}

		public override string ToDebugString ()
		{
			return "-----";
		}

		public override string ToShortString ()
		{
			return this.ToDebugString ();
		}

		public override IEnumerable<object> GetTreeDescriptionChildren ()
		{
			yield break;
		}
	}
}
