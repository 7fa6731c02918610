/*
 * Connects the untyped expression element factory API to typed factories, each of which builds one
 * kind of content element. The generic base downcasts the UI state, builds the content through the
 * abstract method, and wraps it in an ExpressionElement. The concrete factories supply text
 * content and matrix content.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
/// <summary>
/// Subclasses implement only CreateExpressionContentElement. The base handles the cast and the
/// wrapping.
/// </summary>
public abstract class AbstractExpressionElementFactory<TExpressionUIState, TExpressionContentElement> : AbstractExpressionElementFactory where TExpressionUIState : AbstractExpressionUIState where TExpressionContentElement : ExpressionContentElement
{
    public ExpressionElement<TExpressionContentElement> CreateExpressionElement(TExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched)
    {
        var content = this.CreateExpressionContentElement(state, context, direction, movesCursorWhenTouched);
        var result = new ExpressionElement<TExpressionContentElement>(content);
        return result;
    }


    /// <summary>
    /// Sealed so that every generic element request goes through the same cast and wrap steps.
    /// </summary>
    public sealed override IExpressionElement CreateGenericExpressionElement(AbstractExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched)
    {
        // The cast uses "as", so a state of another type reaches the typed method as null rather
        // than throwing here.
        var stateAsT = state as TExpressionUIState;
        var result = this.CreateExpressionElement(stateAsT, context, direction, movesCursorWhenTouched);
        return result;
    }

    public override ExpressionContentElement CreateGenericExpressionContentElement(AbstractExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched)
    {
        var stateAsT = state as TExpressionUIState;
        var result = this.CreateExpressionContentElement(stateAsT, context, direction, movesCursorWhenTouched);
        return result;
    }

    public abstract TExpressionContentElement CreateExpressionContentElement(TExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched);
}




public class TextExpressionElementFactory : AbstractExpressionElementFactory<TextExpressionUIState, TextExpressionContentElement>
{
    public override TextExpressionContentElement CreateExpressionContentElement(TextExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched)
    {
        var result = new TextExpressionContentElement(state, context, direction, movesCursorWhenTouched);
        return result;
    }
}
    
public class MatrixExpressionElementFactory : AbstractExpressionElementFactory<ConcreteExpressionUIStateGrid, MatrixElement>
{
    public override MatrixElement CreateExpressionContentElement(ConcreteExpressionUIStateGrid state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched)
    {
        // Matrix content gets a fixed proportional contour thickness, passed to the MatrixElement
        // constructor.
        var countourTick = ThicknessF.ProportionalThicknessCM(0.3f);
        var result = new MatrixElement(state, context, direction, movesCursorWhenTouched, countourTick);
        return result;
    }
}
}
