/*
 * Contract for a layout node tied to an expression UI state, bundling the ascent, cursor, style,
 * text and layout interfaces. PrepareUpdate gives it a new state and invalidation time along with
 * its parent and the current expression context. The Resolve methods take a FamilyDrawer for
 * measuring, bounds and drawing. Callers also read scaled drawer models, accessibility info,
 * copy-paste bounds and the cursor frame from it.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
	public interface IExpressionUIStateLayoutNode : IGetMinAscentDescent, IGetCursorInfo, IStylable, IGetExpressionUIState, IGetText, ILayoutNode
	{
		/// <summary>
		/// Clears the layout tree.
		/// </summary>
		/// <param name="childTypes">Child types.</param>
		void ClearLayoutTree(ElementChildTypes childTypes);
		void LocalDraw(GraphicsContext g);
		void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate, DummyTreeOwningExpressionContentElement parent, ICurrentExpressionContext context);
		bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer);
		RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer);
		SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer);
		IDrawerModel GetScaledDrawerModel(float scaleFactor);
		SizeF ResolveRemeasure(SizeF initialMeasuredSize, SizeF containerArrangingSize);
		AccessibilityInfo GetAccessibilityInfo(bool tryHard = false);
		RectangleF CopyPasteBounds();
		RectangleF GetCursorFrame(bool adjustForMyPadding);
	}
}
