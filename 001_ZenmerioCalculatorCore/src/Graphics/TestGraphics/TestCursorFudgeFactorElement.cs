/*
 * Shows the current expression in a vertically scrolling expression element on a red background.
 * The constructor builds that child from the given context: it copies the white-on-black
 * expression style sheet, sets a plain 0.5 cm font on the copy and applies the copy to the
 * expression display. Arranging places the child as a 100-unit-high band centred vertically, 10
 * units in from the left.
 */
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
  internal partial class TestCursorFudgeFactorElement : Element
  {
    internal TestCursorFudgeFactorElement(
        IElement parent, ICurrentExpressionContext context) : base(parent)
    {
      CreateChildren(context);
      SetBackgroundColor(Color.Red);
    }

    private IExpressionElement _Content;

    internal IExpressionElement Content
    {
      get { return _Content; }
      // Assigning the same instance does nothing. A different non-null value is adopted by calling
      // SetParent on it, and null is stored without that call.
      set
      {
        if (_Content != value)
        {
          _Content = value;
          value?.SetParent(this);
        }
      }
    }

    internal void CreateChildren(ICurrentExpressionContext context)
    {
      IExpressionUIState expressionDisplay = context.GetCurrentExpression().GetDisplay();
      // The font is set on the sheet returned by MutableCopy, not on WhiteOnBlackExpression
      // itself.
      var mutableStyleSheet = StyleSheets.MutableCopy(CalculatorStyleSheets.WhiteOnBlackExpression);
      float fontSizeCM = Screen.MainScreen.ScreenCM(0.5f);
      mutableStyleSheet.SetFont(new CommonFont(fontSizeCM, isBold: false, isItalic: false));
      expressionDisplay.SetStyleSheet(mutableStyleSheet);

      Content = ExpressionElementFactories.ScrollingExpressionElement(
          this, expressionDisplay, context,
          ScrollDirection.Vertical,
          ExpressionTouchHandlings.All);
    }

    protected override IEnumerable<IElement> DoGetDefaultChildren()
    {
      yield return Content;
    }

    public override void UnadjustedArrangeChildren(SizeF internalSize)
    {
      var content = this.Content;
      float height = internalSize.Height;
      // Top and bottom insets are each half the height minus 50, leaving 100 units between them,
      // so a 400-high area gets 150 top and 150 bottom.
      var padding = new ThicknessF(10, height / 2 - 50, 0, height / 2 - 50);
      content.Arrange(internalSize.ToRectangleF().Inset(padding));
    }
  }

}
