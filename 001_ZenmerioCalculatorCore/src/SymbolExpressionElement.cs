/*
 * Represents a symbol inside an expression, delegating drawing and measuring to DrawerStatics by
 * passing itself as an IDrawerElement whose model is its own UI state. It accepts only
 * symbol-typed states for updates and exposes no cursor position, since its cursor frame is NaN
 * and touch lookups return null.
 */
namespace Zenmerio.Calculator.Core
{
    using System.Drawing;
    using Zenmerio.Calculator.Resources;
    using Zenmerio.Common;
    using Zenmerio.Common.Graphics;
    using Zenmerio.Common.Graphics.Expressions;
    using Zenmerio.Common.Graphics.Native;

    internal class SymbolExpressionElement : ExpressionContentElement, IDrawerElement<IExpressionUIState>
    {
        public SymbolExpressionElement(IElement parent, IExpressionUIState state, Contexts.ContextInterfaces.ICurrentExpressionContext context)
             : base(parent, state, context) { }

        public override IDrawer GetDrawer() => FamilyDrawers.Default;

        public IExpressionUIState GetSpecificDrawerModel() => this.ExpressionUIState;

        /// <summary>
        /// Only symbol states can update this element.
        /// </summary>
        public override bool CanUpdate(IExpressionUIState state) => state.StateType == ExpressionUIStateType.Symbol;

        /// <summary>
        /// A NaN frame, not an empty rectangle, marks that the cursor has no placement here.
        /// </summary>
        public override RectangleF GetCursorFrame(bool adjustForMyPadding) => RectangleFAdditions.NaN;

        public override TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation) => null;

        public override void LocalDraw(GraphicsContext g) =>
             DrawerStatics.LocalDraw<IExpressionUIState>(g, (IDrawerElement<IExpressionUIState>)this);

        public override void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
        {
        }

        /// <summary>
        /// Measuring goes through the same drawer path as LocalDraw, so size and drawing follow one
        /// model.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable) =>
             DrawerStatics.DoUnadjustedMeasureSelfAfterMeasuringChildren<IExpressionUIState>(internalAvailable, (IDrawerElement<IExpressionUIState>)this);

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
        }

        public override float GetMinAscent() => float.NaN;

        public override float GetMinDescent() => float.NaN;
    }
}
