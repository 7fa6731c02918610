/*
 * Shows question text above two image buttons: a left button on a dark green image and a right
 * button on a dark red image. Each button is sized by ButtonElements.Measuring and runs its given
 * action when pressed. The constructor sets the text and installs one pair through
 * CreateOrUpdateButtons, with labels defaulting to "yes" and "no".
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using System;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal class QuestionElement : TextElementWithButtons
  {
    public ButtonElement CreateLeftButton(string text,
      Action pressAction)
    {
      var buttonOneText = ButtonTextEmpty();
      buttonOneText.Text = text;
      string bigDarkGreenImage = "KeyboardLayouts.Images.buttonBigDarkGreen";
      var ret = ButtonElements.Measuring(
        this, buttonOneText, bigDarkGreenImage, pressAction);
      return ret;
    }

    public ButtonElement CreateRightButton(string text,
      Action pressAction)
    {
      var buttonOneText = ButtonTextEmpty();
      buttonOneText.Text = text;
      string bigDarkRedImage = "KeyboardLayouts.Images.buttonBigDarkRed";
      var ret = ButtonElements.Measuring(
        this, buttonOneText, bigDarkRedImage, pressAction);
      return ret;
    }

    public void CreateButtons(Action yesAction, Action noAction,
      string yesText, string noText)
    {
      var yesButton = CreateLeftButton(yesText, yesAction);
      var noButton = CreateRightButton(noText, noAction);
      // Adds to Buttons rather than replacing it, so each call stacks one more pair.
      var twoButtons = new TwoButtonElement(this, yesButton, noButton);
      Buttons.Add(twoButtons);
    }

    public QuestionElement(IElement parent,
      string questionText, Action leftButtonPressAction,
      Action rightButtonPressAction, string yesText="yes", string noText="no") : 
      base(parent)
    {
      {
        CreateOrUpdateTextElement(questionText);
        var left = CreateLeftButton(yesText, leftButtonPressAction);
        var right = CreateRightButton(noText, rightButtonPressAction);
        // Both lambdas ignore their argument and return the buttons built just above.
        CreateOrUpdateButtons(false, e => left, el => right);
      }
    }
  }
}
