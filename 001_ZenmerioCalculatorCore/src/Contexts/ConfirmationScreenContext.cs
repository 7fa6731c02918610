using System;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// ScreenContext to ask the user a confirmation question
    /// </summary>

    class ConfirmationScreenContext : ScreenContext
    {
        #region TitleBar

        /// <summary>
        /// What's used for the title bar
        /// </summary>
        /// <returns>A title bar info with title "Confirmation"</returns>
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.IfTryHard("Confirmation", tryHard);
        }

        #endregion

        #region Constructor

        public ConfirmationScreenContext(
            String questionText,
            Action leftButtonAction,
            Action rightButtonAction = null,
            Boolean popWhenAnswered = true)
        {
            this.QuestionText = questionText;
            this.LeftButtonAction = leftButtonAction;
            // A missing "no" action becomes a no-op, so pressing the right button never calls
            // null.
            this.RightButtonAction = rightButtonAction ?? ActionFactory.NoOp;
            this.PopWhenAnswered = popWhenAnswered;
        }

        /// <summary>
        /// The text of the question
        /// </summary>
        public String QuestionText { get; set; }
        /// <summary>
        /// Action to perform when the yes button is pressed.
        /// </summary>
        public Action LeftButtonAction { get; set; }
        /// <summary>
        /// Action to perform when the no button is pressed
        /// </summary>
        public Action RightButtonAction { get; set; }
        /// <summary>
        /// Whether to pop when either button is pressed.  Most people shouldn't need this., but the derivative portion uses it.
        /// </summary>
        public Boolean PopWhenAnswered { get; private set; }
        #endregion

        #region Element

        protected override IElement CreateElement()
        {
            var theString = QuestionText;
            // PopWhenAnswered is read once here, so a later change to it does not affect an
            // element already created.
            var pop = this.PopWhenAnswered;
            return new QuestionElement(
                null,
                theString,
                () => { 
                    // The action runs before the pop, so it still executes while this screen is on
                    // the stack.
                    LeftButtonAction();
                    if (pop)
                        this.Pop(false);
                }, () => {
                     RightButtonAction();
                    if (pop)
                        this.Pop(false);
                },
                "yes",
                "no");
        }

        #endregion
    }
}
