using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    //User must fill in Buttons and TextElement.  
    public abstract class TextElementWithButtons : ScrollContentElement
    {
        /// <summary>
        /// A vertically or horizontally scrolling element with a text block above a row of two
        /// buttons. Subclasses must set TextElement and Buttons before layout.
        /// </summary>
        public TextElementWithButtons( ScrollDirection direction )
            : base( direction )
        {
        }

        public TextElement TextElement
        {
            get;
            set;
        }

        public TwoButtonElement Buttons
        {
            get;
            set;
        }

        public virtual Color GetTextColor()
        {
            return Color.Black;
        }

        public virtual void CreateTextElement( string text )
        {
            PCLFont font = PCLFonts.TextElementWithButtonsTextFont;
            Color color = this.GetTextColor();

            var textElement = new TextElement( text, font, color );
            textElement.Padding = ThicknessF.ProportionalThicknessCM( 0.4f );

            this.TextElement = textElement;
        }

        /// <summary>
        /// Text is placed at the top at its measured height. The buttons follow directly below it,
        /// and both span the full width.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var textElement = this.TextElement as IElement;
            var buttonsElement = Buttons as IElement;

            float textHeight = textElement.Measured.Height;
            float buttonsHeight = buttonsElement.Measured.Height;
            float width = internalSize.Width;

            var textRect = new RectangleF( 0, 0, width, textHeight );
            var buttonRect = new RectangleF( 0, textHeight, width, buttonsHeight );

            ( (ILayout) textElement ).Arrange( textRect );
            ( (ILayout) buttonsElement ).Arrange( buttonRect );
        }

        /// <summary>
        /// The height is the sum of both children's measured heights, so the children must be
        /// measured before this runs. The width takes all available space.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren( SizeF available)
        {
            var heightButtons = this.Buttons.Measured.Height;

            var heightText = this.TextElement.Measured.Height;

            var height = heightButtons + heightText;

            var result = new SizeL( (LinearMeasure) available.Width, (LinearMeasure) height );

            return result;
        }

        public void CreateButtons( MeasuringButtonElement left, MeasuringButtonElement right )
        {
            var buttons = new TwoButtonElement( left, right );

            buttons.Padding = ButtonPadding;

            this.Buttons = buttons;
            
        }

        /// <summary>
        /// The order is text first, then buttons; both entries are null until they have been
        /// created.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var text = TextElement as IElement;
            var buttons = Buttons as IElement;

            List<IElement> result = new List<IElement>() { text, buttons };

            return result;
        }

        public ThicknessF ButtonPadding
        {
            get
            {
                var result = ThicknessF.ProportionalThicknessCM( 0, 0.2f, 0, 0.5f );
                return result;
            }
        }

        public static Color ButtonColor
        {
            get
            {
                return Color.White;
            }
        }

        /// <summary>
        /// A fresh instance is built on each access, so callers can set Text without affecting each
        /// other.
        /// </summary>
        public static AttributedString ButtonTextEmpty
        {
            get
            {
                PCLFont FONT = PCLFonts.TextElementWithButtonsButtonFont;
                Color FONT_COLOR = TextElementWithButtons.ButtonColor;

                AttributedString result = new AttributedString
                    ( null, FONT
                    , FONT_COLOR
                    , HorizontalAlignmentEnum.Center
                    , VerticalAlignmentEnum.Bottom
                    );

                return result;
            }
        }
    }
}
