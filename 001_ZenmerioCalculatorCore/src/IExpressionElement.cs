/*
 * Defines the expression element contract, combining layout, touch, clipboard, keyboard,
 * accessibility, scrolling, nail target and cursor interfaces into one type. On top of these, an
 * element lays out its cursor, adds a native cursor when one is needed, and can report whether a
 * UI state can be updated in place and then prepare that update with a given invalidation time.
 */
#region Using directives


using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.SystemKeyboard;

#endregion

namespace Zenmerio.Calculator.Core
{
    public interface IExpressionElement : ILayoutNode, IClearLayout, ITouchHandler, IGetNativeListOffset, ISetDisplayMode, IGetNativeScrollOffset, IHideSystemKeyboard, ITreeDescription, ITreeOwnerDescription, IInvalidate, IGetAccessibilityInfo, ICopyPaste, ICopyText, IPasteTo, IGetCopyPaste, IGetCopyTextObject, IGetPasteTo, IGetNativeObject, IExternalKeyboard, IScrollerVisibilityChanged, IGetExpressionUIState, IGetMinAscentDescent, IGetMinAscent, IGetMinDescent, IGetNailTarget, IGetCursorInfo, IElement
    {
        void LayoutCursor();
        void AddNativeCursorIfNeeded();

        /// <summary>
        /// Update contracts: whether the state can be shown in place, showing it, and where the
        /// cursor is.
        /// </summary>
        bool CanUpdate(IExpressionUIState state);
        void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate);
        /// <summary>
        /// The flag chooses whether the returned cursor rectangle accounts for this element's own
        /// padding.
        /// </summary>
        System.Drawing.RectangleF GetCursorFrame(bool adjustForMyPadding);
    }
}
