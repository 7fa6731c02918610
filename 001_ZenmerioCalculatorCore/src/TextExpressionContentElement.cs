/*
 * An element for a text piece of an expression, with all its content taken from a text state.
 * Ascent, descent, raw text and attributed text are read from that state. Measuring and drawing go
 * through shared drawer helpers, and the cursor frame and touch-to-cursor lookups go through the
 * text expression drawer in the element's internal coordinates. An update only swaps in a new text
 * state. A scaled copy gets a magnified style sheet, with its size fixed to the scaled arranged
 * size.
 */
using System.Collections.Concurrent;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using static System.Linq.Expressions.Expression;

namespace Zenmerio.Calculator.Core
{
    public partial class TextExpressionContentElement : ExpressionContentElement, IHideSystemKeyboard, IDrawerElement<TextExpressionUIState>
    {
        public override bool IsText()
        {
            return true;
        }
        public override float GetMinAscent()
        {
            return GetTextExpressionUIState().GetMinAscent();
        }

        public override float GetMinDescent()
        {
            return GetTextExpressionUIState().GetMinDescent();
        }

        public TextExpressionUIState GetSpecificDrawerModel()
        {
            return GetTextExpressionUIState();
        }

        public AttributedString AttributedText
        {
            get
            {
                return GetTextExpressionUIState().GetAttributedText();
            }
        }

        public TextExpressionUIState GetTextExpressionUIState()
        {
            // Returns null when the current state is not a text state. The members that read it
            // depend on that never happening.
            return ExpressionUIState as TextExpressionUIState;
        }

        public string Text
        {
            get
            {
                return GetTextExpressionUIState().GetRawDisplayText();
            }
        }

        /// <summary>
        /// Sealed, so subclasses cannot change which drawer this element uses.
        /// </summary>
        public override sealed IDrawer GetDrawer()
        {
            return FamilyDrawers.Default;
        }

        public override RectangleF GetCursorFrame(bool adjustForMyPadding)
        {
            TextExpressionDrawer drawer = ModelDrawers.TextExpression;
            TextExpressionUIState state = GetTextExpressionUIState();
            SizeF internalSize = this.InternalArrangedSize();
            // The drawer gives the frame in internal coordinates, and adding DXY moves it out by
            // this element's offset when the caller asks for it.
            RectangleF result = drawer.CursorFrame(state, internalSize);
            if (adjustForMyPadding)
            {
                result = result.Plus(this.DXY());
            }
            return result;

        }

        public override bool CanUpdate(IExpressionUIState state)
        {
            // Any text state is accepted, whatever its content, since an update only replaces the
            // state reference.
            return state.IsText();
        }

        public void PrepareUpdate(TextExpressionUIState state, InvalidationTime invalidate)
        {
            // Only the state is replaced, and the invalidate argument is not used here.
            ExpressionUIState = state;
        }
        public override void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
        {

            // A state that is not text is ignored without error, leaving the current state in
            // place.
            if (state is TextExpressionUIState text)
            {
                PrepareUpdate(text, invalidate);
            }
        }

        public TextExpressionContentElement(IElement parent, TextExpressionUIState state, ICurrentExpressionContext context)
            : base(parent, state, context)
        {
            // The constructor goes through PrepareUpdate with no invalidation, so the state is set
            // the same way as in a later update.
            InvalidationTime i = InvalidationTimes.None;
            PrepareUpdate(state, i);
        }

        // subordinate to DoMeasureHere
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            return DrawerStatics.DoUnadjustedMeasureSelfAfterMeasuringChildren<TextExpressionUIState>(internalAvailable, this);
        }

        // subordinate to DoArrange
        public override SizeF DoArrange(SizeF assigned)
        {
            // Returns the base arrangement unchanged, with no centring.
            SizeF uncentered = base.DoArrange(assigned);
            return uncentered;
        }

        public override void LocalDraw(GraphicsContext g)
        {


            DrawerStatics.LocalDraw< TextExpressionUIState>(g, this);


        }

        public TextExpressionContentElement(IElement parent, TextExpressionContentElement other)
            : base(parent, other)
        {
            // The copy gets a new state object built from the other element's state instead of
            // sharing the same reference.
            this.ExpressionUIState = new TextExpressionUIState(other.GetTextExpressionUIState());
        }

        public override IElement GetUnarrangedScaledElement(IElement parent, float scale)
        {
            TextExpressionContentElement elt = new TextExpressionContentElement(parent, this);

            // The copy gets the style sheet magnified by scale, so its text is drawn at the scaled
            // size.
            IStyleSheet scaled = this.GetStyleSheet().Magnified(scale);

            elt.SetStyleSheet(scaled);
            float tmp0;
            tmp0 = this.Arranged.Width;
            if (!float.IsNaN(tmp0))
            {
                // A known width fixes the minimum and maximum to the same scaled value. For
                // example, width 40 at scale 1.5 pins both to 60. A NaN width leaves them as they
                // are.
                elt.MinWidth = elt.MaxWidth = scale * tmp0;
            }
            tmp0 = this.Arranged.Height;
            if (!float.IsNaN(tmp0))
            {
                elt.MinHeight = elt.MaxHeight = scale * tmp0;
            }
            return elt;
        }
        public override TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
        {


            TouchToCursorInfo result;

            {
                TextExpressionUIState state = GetTextExpressionUIState();
                // Constant text offers no cursor position, so touches on it report None.
                if (state.IsConstant)
                {
                    result = TouchToCursorInfos.None();
                }
                else
                {
                    PointF location = this.DXY(); ;
                    // Removes the element's offset before the drawer looks up the touch. For
                    // example, a touch at (12,5) with DXY (2,1) becomes (10,4).
                    PointF described = touchLocation.Minus(location);
                    TextExpressionDrawer drawer = ModelDrawers.TextExpression;
                    SizeF internalSize = this.InternalArrangedSize();
                    TextExpressionUIState specificState = state;
                    result = drawer.GetCursorInfoForLocation(internalSize, described, specificState);
                }
            }

            return result;
        }

        override public string ToShortString()
        {
            string result = base.ToShortString();
            {
                string text = Text;
                // Null, empty and whitespace-only text each get their own marker, so they can be
                // told apart in the short string.
                if (text == null)
                {
                    result += " null";
                }
                else if (text == "")
                {
                    result += " [empty text]";
                }
                else if (string.IsNullOrWhiteSpace(text))
                {
                    result += " [whitespace text]";
                }
                else
                {
                    // Other text is added with a space on each side.
                    result += " " + text + " ";

                }
            }

            return result;
        }
    }
}
