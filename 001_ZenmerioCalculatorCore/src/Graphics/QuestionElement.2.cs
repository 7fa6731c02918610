/*
 * Builds a yes/no question: a text element holding the question above one row of two measuring
 * buttons. The left button uses a dark-green image resource and defaults to "yes"; the right uses
 * a dark-red one and defaults to "no". Each button gets the action supplied for its side, and the
 * row is stored as the element's buttons.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class QuestionElement : TextElementWithButtons
    {
        //You can supply a left and right button and that's OK.
        public QuestionElement( string questionText, Action leftButtonPressAction, Action rightButtonPressAction, string yesText = "yes", string noText = "no" )
            : base( Framework.ScrollDirection.Vertical )
        {

            CreateTextElement( questionText );

            MeasuringButtonElement leftElement = CreateLeftButton( yesText, leftButtonPressAction );
            MeasuringButtonElement rightElement = CreateRightButton( noText, rightButtonPressAction );


            CreateButtons( leftElement, rightElement );
        }

        public Action LeftButtonPressed
        {
            get;
            set;
        }

        public Action RightButtonPressed
        {
            get;
            set;
        }

        /// <summary>
        /// Takes the shared empty button text, sets its label, and pairs it with the green image
        /// resource. The height measure is passed as null.
        /// </summary>
        public MeasuringButtonElement CreateLeftButton( string text, Action pressAction )
        {

            AttributedString buttonTextLeft = TextElementWithButtons.ButtonTextEmpty;
            buttonTextLeft.Text = text;

            var resLeft = "KeyboardLayouts.Images.buttonBigDarkGreen";


            var result = new MeasuringButtonElement( buttonTextLeft, resLeft
                , pressAction
                , null /* height measure */ );

            return result;
        }

        /// <summary>
        /// Mirrors CreateLeftButton but uses the red image resource.
        /// </summary>
        public MeasuringButtonElement CreateRightButton( string text, Action pressAction )
        {
            AttributedString buttonTextRight = TextElementWithButtons.ButtonTextEmpty;
            buttonTextRight.Text = text;

            var resRight = "KeyboardLayouts.Images.buttonBigDarkRed";


            var result = new MeasuringButtonElement( buttonTextRight, resRight
                , pressAction
                , null /* height measure */ );

            return result;
        }


        /// <summary>
        /// Builds both buttons from their actions and labels, then stores the pair as a single
        /// two-button row.
        /// </summary>
        public void CreateButtons( Action yesAction, Action noAction, string yesText, string noText )
        {
            var left = CreateLeftButton( yesText, yesAction );
            var right = CreateRightButton( noText, noAction );

            var result = new TwoButtonElement( left, right );

            this.Buttons = result;
            
        }

    }
}
