using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    /// <summary>
    /// A test element that I used to figure out how to fix problems on Android with the 
    /// cursor changing location.
    /// </summary>
    class TestCursorFudgeFactorElement : Element
    {
        internal TestCursorFudgeFactorElement(ICurrentExpressionContext context)
        {
            // Children must exist before anything else runs, because GetDefaultChildren and
            // arrangement both read Content.
            CreateChildren(context);
            SetBackgroundColor(Color.Red);
        }

        /// <summary>
        /// Keep a reference to the content so that the owning context can update it.
        /// </summary>
        internal IExpressionElement Content
        {
            get;
            set;
        }

        /// <summary>
        /// Create the children of this object... which is just a TextExpressionContentElement taken from an ExpressionElement 
        /// </summary>
        internal void CreateChildren(ICurrentExpressionContext context)
        {
            TokenExpressionGenericPropertyStore exp = context.GetCurrentExpression();
            AbstractExpressionUIState display = exp.GetDisplay();
            var stylesheet = CalculatorStyleSheets.CalculatorCurrentExpression.MutableCopy();
            // The font is sized in physical centimetres, so the text is the same size on every
            // screen density.
            float fontSize = ScreenAdditions.ScreenCM(Screen.MainScreen, 1.5f);
            stylesheet.SetFont(new CoreFont(fontSize, false, false));
            // The stylesheet is a mutable copy, so changing the font here leaves the shared
            // calculator stylesheet alone.
            display.SetStyleSheet(stylesheet);
            AbstractExpressionElementFactory factory =ExpressionElementFactories.GetDefaultFactory(display);
            var child = factory.CreateGenericExpressionElement(display, context, ScrollDirection.HorizontalAndVertical, true);
            // Assumes the default factory returns an ExpressionElement of
            // TextExpressionContentElement; any other type would give a null cast and a failure
            // here.
            Content = (child as ExpressionElement<TextExpressionContentElement>).ContentElement;
        }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            yield return Content;
        }

        /// <summary>
        /// Arranges the object for layout.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            // Inset 10 on the left and leave a 40 point tall band in the vertical middle for our content.
            var height = internalSize.Height;
            // Example: with a height of 100 the top and bottom insets are 30 each, which leaves a
            // 40 point band. Heights under 40 give negative insets.
            ThicknessF thickness = new ThicknessF(10, height / 2 - 20, 0, height / 2 - 20);
            RectangleF rect = internalSize.ToRectangleF().Inset(thickness);
            Content.Arrange(rect);
        }
    }
}
