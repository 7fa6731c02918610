/*
 * Abstract base for content elements that draw an expression UI state. The state serves as the
 * drawer model and supplies the text colour, style sheet, copy text and accessibility info, while
 * the drawer itself must come from a subclass. Invalidation reaches the base only when this
 * element is the model of its native element. The copy constructor carries the state, context and
 * touch setting over to a new element.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Nailing;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core
{
    public abstract partial class ExpressionContentElement
        :
            ScrollContentElement,
            IExpressionContentElement,
            IExpressionElement
    {
        /// <summary>
        /// The background and text colours come from the state's style sheet when drawn, so a
        /// style sheet change shows without a new element.
        /// </summary>
        public ExpressionContentElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context) : base(parent)
        {
            ExpressionUIState = state;
            _Context = context;
        }

        /// <summary>
        /// The new element refers to the same state and context objects as the other one, and also
        /// takes over MovesCursorWhenTouched.
        /// </summary>
        public ExpressionContentElement(IElement parent, ExpressionContentElement other) : base(parent, other)
        {
            ExpressionUIState = other.ExpressionUIState;
            _Context = other._Context;
            MovesCursorWhenTouched = other.MovesCursorWhenTouched;
        }

        public IExpressionUIState GetExpressionUIState()
        {
            return ExpressionUIState;
        }

        public virtual RectangleF GetNailTarget()
        {
            return this.Measured.ToRectangleF();
        }

        public IDrawerModel GetDrawerModel()
        {
            return GetSpecificDrawerModel();
        }

        public override Color GetBackgroundColor()
        {
            return this.GetBackgroundColorViaSS();
        }

        /// <summary>
        /// Explicit implementation used for style lookup; it yields null when the parent is not
        /// IStylable.
        /// </summary>
        IStylable IGetParent<IStylable>.GetParent()
        {
            return GetParent() as IStylable;
        }
        public virtual void AddNativeCursorIfNeeded()
        {
        }

        public Color? GetForegroundColor()
        {
            return ExpressionUIState.TextColor;
        }

        public virtual void LayoutCursor()
        {
        }

        public override void Invalidate(InvalidationType type = InvalidationType.FrameBackgroundDraw)
        {
            // Returns without invalidating when there is no native element, when it does not
            // implement IGetModel<IElement>, or when its model is a different element.
            var native = GetNativeElement() as IGetModel<IElement>;
            if (ReferenceEquals(native?.GetModel(), this))
            {
                base.Invalidate(type);
            }
        }

        protected virtual void UpdateCursor(TextExpressionUIState state,  bool invalidate)
        {
        }

        public IDrawerModel GetSpecificDrawerModel()
        {
            return ExpressionUIState;
        }
        /// <summary>
        /// The base version always throws, and CopyPasteBounds calls it, so any subclass used for
        /// copy and paste must override it.
        /// </summary>
        public virtual IDrawer GetDrawer()
        {
            throw new BreakingException(); // "implement in a subclass"
        }
        public virtual bool IsText()
        {
            return false;
        }

        /// <summary>
        /// The sheet is stored on the state object rather than the element, and GetStyleSheet reads
        /// it back from there.
        /// </summary>
        public void SetStyleSheet(IStyleSheet sheet)
        {
            GetSpecificDrawerModel().SetStyleSheet(sheet);
        }

        public IStyleSheet GetStyleSheet()
        {
            return ExpressionUIState.GetStyleSheet();
        }

        public override AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
        {
            // The empty info is returned when tryHard is false, when there is no state, or when
            // the state gives null.
            return tryHard
                ? this.ExpressionUIState?.GetAccessibilityInfo() ?? AccessibilityInfos.Empty
                : AccessibilityInfos.Empty;
        }

        public override string CopyText()
        {
            var expressionUIState = this.ExpressionUIState;
            // Gives an empty string, not null, when there is no state.
            var str = "";
            if (expressionUIState != null)
            {
                str = expressionUIState.CopyText();
            }
            return str;

        }

        public virtual RectangleF CopyPasteBounds()
        {
            var drawer = GetDrawer();
            var model = GetSpecificDrawerModel();
            var selfBounds = this.Bounds();
            return drawer.GetDrawingBounds(selfBounds, model);
        }
        /// <summary>
        /// Counts the unbroken chain of ExpressionContentElement ancestors. For example, it gives 2
        /// when the parent and grandparent are expression content elements but the
        /// great-grandparent is not.
        /// </summary>
        public int ExpressionAncestryDepth()
        {
            var parent = GetParent();
            if (parent is ExpressionContentElement)
            {
                var parentConverted = parent as ExpressionContentElement;
                return parentConverted.ExpressionAncestryDepth() + 1;
            }
            return 0;
        }
    }
}
