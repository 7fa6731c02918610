using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// The content an ExpressionElement scrolls: a styled expression state that can be measured
    /// by ascent and descent, updated in place and asked where its cursor is.
    /// </summary>
    public interface IExpressionContentElement : IStylable, IGetMinAscentDescent, IGetExpressionUIState, IGetCursorInfo
    {
        bool CanUpdate(IExpressionUIState state);

        void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate);

        RectangleF GetCursorFrame(bool adjustForMyPadding);

        void LayoutCursor();

        void AddNativeCursorIfNeeded();
    }
}
