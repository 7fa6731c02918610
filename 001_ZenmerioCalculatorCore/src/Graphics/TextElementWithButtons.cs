using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
        /// The content of a scroll element: a text block above rows of buttons. Subclasses must
        /// create the text and the buttons before layout.
        /// </summary>
        public TextElementWithButtons( IElement parent )
            : base( parent )
        {
        }

        public TextElement TextElement
        {
            get;
            set;
        }

        /// <summary>
        /// The rows of buttons, top to bottom, each usually a TwoButtonElement.
        /// </summary>
        public List<IElement> Buttons
        {
            get;
        } = new List<IElement>();

        public virtual Color GetTextColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Sets the text of the existing text element, or creates it when there is none.
        /// </summary>
        public virtual void CreateOrUpdateTextElement( string text )
        {
            if (this.TextElement != null)
            {
                this.TextElement.Text = text;
                return;
            }
            CommonFont font = CommonFonts.TextElementWithButtonsTextFont();
            Color color = this.GetTextColor();

            var textElement = new TextElement( this, text, font, color );
            textElement.SetPadding( ThicknessF.ProportionalThicknessCM( 0.4f ) );

            this.TextElement = textElement;
        }

        /// <summary>
        /// Text is placed at the top at its measured height. The button rows follow directly below
        /// it, each at its measured height, and all span the full width.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var textElement = this.TextElement as IElement;

            float textHeight = textElement.Measured.Height;
            float width = internalSize.Width;

            var textRect = new RectangleF( 0, 0, width, textHeight );
            ( (ILayout) textElement ).Arrange( textRect );

            float y = textHeight;
            foreach (var buttonsElement in Buttons)
            {
                float buttonsHeight = buttonsElement.Measured.Height;
                var buttonRect = new RectangleF( 0, y, width, buttonsHeight );
                ( (ILayout) buttonsElement ).Arrange( buttonRect );
                y += buttonsHeight;
            }
        }

        /// <summary>
        /// The height is the sum of both children's measured heights, so the children must be
        /// measured before this runs. The width takes all available space.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren( SizeF available)
        {
            var heightButtons = this.Buttons.Sum( b => b.Measured.Height );

            var heightText = this.TextElement.Measured.Height;

            var height = heightButtons + heightText;

            var result = new SizeL( (LinearMeasure) available.Width, (LinearMeasure) height );

            return result;
        }

        /// <summary>
        /// Adds a row of the two buttons, each built by its function with the row as parent; with
        /// replaceExisting the rows there were go first.
        /// </summary>
        public void CreateOrUpdateButtons( bool replaceExisting, params Func<IElement, ButtonElement>[] buttonFunctions )
        {
            var buttons = new TwoButtonElement( this, buttonFunctions[0], buttonFunctions[1] );
            AddButtonsRow( replaceExisting, buttons );
        }

        /// <summary>
        /// Adds a row of the two buttons (the second may be null); with replaceExisting the rows
        /// there were go first.
        /// </summary>
        public void CreateOrUpdateButtons( bool replaceExisting, params ButtonElement[] buttonElements )
        {
            var buttons = new TwoButtonElement( this, buttonElements[0], buttonElements[1] );
            AddButtonsRow( replaceExisting, buttons );
        }

        void AddButtonsRow( bool replaceExisting, TwoButtonElement buttons )
        {
            buttons.SetPadding( ButtonPadding );

            if (replaceExisting)
            {
                this.Buttons.Clear();
            }
            this.Buttons.Add( buttons );
        }

        /// <summary>
        /// The order is text first, then buttons; both entries are null until they have been
        /// created.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var text = TextElement as IElement;

            List<IElement> result = new List<IElement>() { text };
            result.AddRange( Buttons );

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
        /// A fresh instance is built on each call, so callers can set Text without affecting each
        /// other.
        /// </summary>
        public static AttributedString ButtonTextEmpty()
        {
                CommonFont FONT = CommonFonts.TextElementWithButtonsButtonFont();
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
