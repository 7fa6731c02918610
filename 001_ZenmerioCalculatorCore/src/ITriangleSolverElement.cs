/*
 * Internal contract for the on-screen triangle solver element. It combines layout, touch handling,
 * scroll offsets, copy and paste, accessibility, keyboard and invalidation interfaces with two
 * update paths.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Because the element inherits all these roles, it can be passed wherever layout, gesture,
    /// clipboard or keyboard code expects one of those interfaces.
    /// </summary>
    internal interface ITriangleSolverElement : ILayoutNode, IClearLayout, ITouchHandler, IGetNativeListOffset, ISetDisplayMode, IGetNativeScrollOffset, IHideSystemKeyboard, ITreeDescription, ITreeOwnerDescription, IInvalidate, IGetAccessibilityInfo, ICopyPaste, ICopyText, IPasteTo, IGetCopyPaste, IGetCopyTextObject, IGetPasteTo, IGetNativeObject, IExternalKeyboard, IScrollerVisibilityChanged
    {
        /// <summary>
        /// Full refresh from a TriangleSolverModel, in contrast with UpdateExpression, which
        /// redraws a single named field.
        /// </summary>
        void UpdateState(TriangleSolverModel model);

        /// <summary>
        /// Redraws only the field under key with the given state.
        /// </summary>
        void UpdateExpression(string key, Zenmerio.Common.Graphics.Expressions.TextExpressionUIState state);
    }
}
