using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using ScrollDirection = Zenmerio.Common.Graphics.ScrollDirection;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core
{ 
    /// <summary>
    /// One coefficient entry followed by its power of x, with an invisible button over the whole
    /// cell for taps.
    /// </summary>
    public class MonomialElement : BorderedElement, IExpressionElement
    {
        private TextExpressionUIState _LastKnownState;

        public MonomialElement(ICurrentExpressionContext context, int degree, bool editing)
        {
            CreateChildren(context, degree, editing);
        }

        public ExpressionStyleSheet GetStyleSheet()
        {
            return StyleSheets.Monomial;
        }

        public void PrepareUpdate(TextExpressionUIState state, InvalidationType invalidate)
        {
            // An empty coefficient shows a ghosted 0, matching a missing term.
            state.GhostedText = "0";
            var styleSheet = GetStyleSheet();
            styleSheet.Apply(state);
            ExpressionElement.PrepareUpdate(state, invalidate.InvalidationTypeForChildren);
            // The last state is kept so editing can be toggled later without a new state from the
            // context.
            _LastKnownState = state;
        }

        public RectangleF GetCursorFrame()
        {
            return RectangleFAdditions.NullRect;
        }

        public void PrepareNotifyCursorChanges()
        {
            //no-op
        }

        public bool CanUpdate(AbstractExpressionUIState state)
        {
           var result = state.IsText;
            return result;
        }

        public void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate)
        {
           var state2 = state as TextExpressionUIState;
            if (state2 == null) { return;}
            PrepareUpdate(state2, invalidate);
        }

        public void UpdateEditing(bool editing)
        {
            var state = _LastKnownState;
            // Does nothing until a state has been set.
            if (state == null) { return; }
            state.Editing = editing;
            var invalidate = InvalidationTypes.Now;
            IExpressionElementAdditions.Update(this, state, invalidate);
        }

        private PowerElement PowerElement {get;set;}
        private IExpressionElement ExpressionElement { get; set; }
        private ButtonElement ButtonElement {get;set;}
        public int degree {get;set;}
        
        public void CreateButtonElement()
        {
            var result = ButtonElement.InvisibleButtonElement;
            ButtonElement = result;
        }

        public void CreateExpressionElement(ICurrentExpressionContext context, bool editing)
        {
            var state = TextExpressionUIStateFactory.CreateEmpty(editing);
            var styleSheet = StyleSheets.Monomial;
            styleSheet.Apply(state);
            _LastKnownState = state;
            var factory = new TextExpressionElementFactory();
            var result = factory.CreateExpressionElement(state, context, ScrollDirection.Horizontal, false);
            ExpressionElement = result;
        }

        private void CreatePowerElement(int degree)
        {
            string exp, bs;
            // Degree 0 shows no x, degree 1 a bare x, and higher degrees x with the degree as
            // exponent.
            switch (degree)
            {
                case 0:
                    bs = string.Empty;
                    exp = string.Empty;
                    break;
                case 1:
                    bs = "x";
                    exp = string.Empty;
                    break;
                default:
                    bs = "x";
                    exp = degree.ToString();
                    break;
            }
            var attributedString = new AttributedString(bs, PCLFonts.PolynomialSolverFont, System.Drawing.Color.Black);
            var powerElement = new PowerElement(attributedString, exp);
            PowerElement = powerElement;
        }

        private float GetExpressionWidth()
        {
            var fontSize = GetExpressionFontSize();
            // The coefficient field gets a fixed width of four times the font size, whatever its
            // text.
            var width = fontSize * 4f;
            return width;
        }

        public override void MeasureChildren(SizeF available)
        {
            var powerElement = PowerElement;
            var expression = ExpressionElement;
            var button = ButtonElement;
            // The button is measured with the full space since it is later arranged over the whole
            // bounds.
            button.Measure(available);
            powerElement.Measure(available);
            var expWidth = GetExpressionWidth();
            var expAvailable = new SizeF(expWidth, available.Height);
            expression.Measure(expAvailable);
        }

        public void SetButtonPressAction(Action action)
        {
            var buttonElement = ButtonElement;
            buttonElement.PressAction = action;
        }

        public void CreateChildren(ICurrentExpressionContext context, int degree, bool editing)
        {
            CreatePowerElement(degree);
            CreateExpressionElement(context, editing);
            CreateButtonElement();
        }

        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var sexp = PowerElement.Measured;
            var expSize = ExpressionElement.Measured;
            var combined = SizeFAdditions.CombineInRow(sexp,expSize);
            var result = combined.ToSizeL();
            return result;
        }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var powerElement = PowerElement;
            var expression = ExpressionElement;
            var button = ButtonElement;
            var result = new List<IElement>() { powerElement, expression, button };
            return result;
        }

        private RectangleF ExpressionFrame
        {
            get
            {
               var size = Arranged.Size;
               var myHeight = size.Height;
                var expElement = ExpressionElement;
                var expSize = expElement.Measured;
                var expWidth = expSize.Width;
                var expHeight = expSize.Height;
                // The coefficient is centred vertically and rounded to whole pixels.
                var expY = ((myHeight - expHeight)/2f).RoundToFloat();
                var result = new RectangleF(0f, expY, expWidth, expHeight);
                return result;
            }
        }

        private RectangleF PowerFrame
        {
            get
            {
               var expFrame = ExpressionFrame;
                var expRight = expFrame.Right;
                var powerSize = PowerElement.Measured;
                var powerWidth = powerSize.Width;
                var powerHeight = powerSize.Height;
                var myBottom = expFrame.Bottom;
                // The power text shares its bottom edge with the coefficient field and sits
                // directly to its right.
                var powerY = myBottom - powerHeight;
                var result = new RectangleF(
                    expRight,
                    powerY,
                    powerWidth,
                    powerHeight
                    );
                return result;
            }
        }


        protected override void ArrangeChildrenIfPossible()
        {
            var expression = ExpressionElement;
            var expFrame = ExpressionFrame;
            expression.Arrange(expFrame);
            var power = PowerElement;
            var powerFrame = PowerFrame;
            power.Arrange(powerFrame);
            var myBounds = this.Bounds();
            var button = ButtonElement;
            // Arranged last so the button covers the other children and receives taps.
            button.Arrange(myBounds);
        }

        public float GetExpressionFontSize()
        {
            var font = PCLFonts.PolynomialSolverFont;
            var fontSize = font.PointSize;
            return fontSize;
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
        }
    }
}
