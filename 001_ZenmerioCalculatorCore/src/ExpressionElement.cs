/*
 * A generic scroll element that wraps one expression content element. It forwards ascent, descent,
 * state, update checks, cursor frame, cursor layout, copy text and native cursor requests to that
 * content. Its nail target is its own measured size, and touch-to-cursor lookup always reports
 * none.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Gestures;


namespace Zenmerio.Calculator.Core
{
    public class ExpressionElement<TContent>
        :
        ScrollElement<TContent>,
        IExpressionElement
        where TContent : ScrollContentElement, IExpressionContentElement
    {
        public float GetMinAscent()
        {
            return ContentElement.GetMinAscent();
        }
        public float GetMinDescent()
        {
            return ContentElement.GetMinDescent();
        }

        public RectangleF GetNailTarget()
        {
            return this.Measured.ToRectangleF();
        }
        public IExpressionUIState GetExpressionUIState()
        {
            return ContentElement.GetExpressionUIState();
        }

        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            return base.DoUnadjustedMeasure(internalAvailable);
        }
        public override AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
        {
            // Unlike the content element, this ignores tryHard and always asks the content's
            // state.
            return GetExpressionUIState().GetAccessibilityInfo();
        }
        public bool CanUpdate(IExpressionUIState state)
        {
            return ContentElement.CanUpdate(state);
        }
        public void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
        {
            ContentElement.PrepareUpdate(state, invalidate);
        }
        public RectangleF GetCursorFrame(bool adjustForMyPadding)
        {
            // The argument is ignored, and the content is always asked with padding adjustment
            // turned on.
            return ContentElement.GetCursorFrame(true);
        }
        public void LayoutCursor()
        {
            ContentElement.LayoutCursor();
        }
        public ExpressionElement(IElement parent, TContent content, ScrollDirection direction)
            : base
            (
                parent,
                direction
            )
        {
            // The content is assigned only after the base constructor has run.
            ContentElement = content;
            
        }

        public TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
        {
            return TouchToCursorInfos.None();
        }

        public override string CopyText()
        {
            // Null content gives an empty string.
            return ContentElement?.CopyText() ?? "";
        }

        public void AddNativeCursorIfNeeded()
        {
            ContentElement?.AddNativeCursorIfNeeded();
        }

    }
}
