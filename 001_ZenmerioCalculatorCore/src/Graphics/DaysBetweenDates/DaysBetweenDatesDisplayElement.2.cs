using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Calculator.Core.Graphics.Framework;

using System.Drawing;

using Zenmerio.Common;

using PCLFont = Zenmerio.Common.PCLFont;

using Zenmerio.Common.Maths;

using Zenmerio.Common.Notifications;

using Zenmerio.Calculator.Core.Contexts;


using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates {
    /// <summary>
    /// Screen showing the days between two dates: two tappable date cells separated by a dash, a
    /// "was/will be" line, the elapsed-time line and, only when the context has a calculator
    /// context, OK and Cancel buttons.
    /// </summary>
    public class DaysBetweenDatesDisplayElement : Element {
        public DaysBetweenDatesDisplayElement(DaysBetweenDatesContext context) {
            // Held weakly, so this element does not keep its context alive; every later use has to
            // go through GetContext and cope with null.
            ContextReference = new WeakReference<DaysBetweenDatesContext>(context);
            // This must come after ContextReference is set, because CreateButtons reads
            // HasOKCancelButtons, which looks at the context through that reference.
            CreateChildren(context);
        }
        
        public TextElement WasWillBeElement { get; set; }

        public InvisibleButtonOverlayElement FromDateButtonElement { get; set; }        
        public InvisibleButtonOverlayElement ToDateButtonElement { get; set; }
        
        public ButtonElement OKButton { get; set; }
        public ButtonElement CancelButton { get; set; }
        public TextElement ElapsedTimeElement { get; set; }

        public TextElement DashElement { get; set; }

        public WeakReference<DaysBetweenDatesContext> ContextReference { get; set; }
        /// <summary>
        /// Returns null when there is no reference or the context has already been collected.
        /// </summary>
        public DaysBetweenDatesContext GetContext() {
            WeakReference<DaysBetweenDatesContext> weakReference = this.ContextReference;
            DaysBetweenDatesContext target = null;

            if (weakReference != null) {
                target = WeakReferenceAdditions.TryGetTarget<DaysBetweenDatesContext>(weakReference);
            }

            return target;
        }

        /// <summary>
        /// Null if the overlay's content is not a DateElement. This also throws if it is read
        /// before CreateDateElements has run.
        /// </summary>
        public DateElement FromDateElement {
            get {
                var buttonElement = FromDateButtonElement;
                var content = buttonElement.Content;
                return content as DateElement;
            }
        }

        public DateElement ToDateElement {
            get {
                var buttonElement = ToDateButtonElement;
                var content = buttonElement.Content;
                return content as DateElement;
            }
        }

        /// <summary>
        /// The active date shows its background image and blue text, and the inactive one shows
        /// black text with no background.
        /// </summary>
        public void UpdateDateElementActive(DateElement dateElement, bool active) {
            bool isHidden = !active;
            dateElement.BackgroundImage.SetIsHidden(isHidden);

            Color textColor = active ? Color.FromArgb(4, 118, 255) : Color.Black;

            dateElement.SetTextColor(textColor);
        }

        /// <summary>
        /// Exactly one date cell is marked active: the to-date when ToDateActive is set, otherwise
        /// the from-date.
        /// </summary>
        public void Update(DaysBetweenDatesContext context) {
            bool isToDate = context.ToDateActive;
            UpdateDateElementActive(ToDateElement, isToDate);
            UpdateDateElementActive(FromDateElement, !isToDate);
            DateTime fromDate = context.FromDate;
            FromDateElement.UpdateDate(fromDate);
            DateTime toDate = context.ToDate;
            ToDateElement.UpdateDate(toDate);

            this.InvalidateTree();

            UpdateWasWillBeText(context);
            UpdateElapsedTimeText(context);
        }

        public Color TextColor {
            get {
                return Color.Black;
            }
        }

        /// <summary>
        /// Bold is set on the font object that PCLFonts returns. If that is a shared instance, the
        /// change reaches every other user of DaysBetweenDatesContentFont.
        /// </summary>
        public void CreateElapsedTimeElement(DaysBetweenDatesContext context) {
            Color textColor = TextColor;
            PCLFont font = PCLFonts.DaysBetweenDatesContentFont;
            font.Bold = true;
            string text = context.GetElapsedTimeText();
            TextElement result = new TextElement(text, font, textColor, HorizontalAlignmentEnum.Left);

            ElapsedTimeElement = result;
        }

        public void CreateWasWillBeElement(DaysBetweenDatesContext context) {
            Color color = TextColor;
            PCLFont font = PCLFonts.DaysBetweenDatesContentFont;
            string text = context.GetWasWillBeText();
            TextElement result = new TextElement(text, font, color, HorizontalAlignmentEnum.Left);

            WasWillBeElement = result;
        }

        public void UpdateWasWillBeText(DaysBetweenDatesContext context) {
            string text = context.GetWasWillBeText();

            WasWillBeElement.Text = text;
        }

        public void UpdateElapsedTimeText(DaysBetweenDatesContext context) {
            string text = context.GetElapsedTimeText();

            ElapsedTimeElement.Text = text;
        }

        /// <summary>
        /// Both cells start at the current time; Update later replaces it with the context's dates.
        /// </summary>
        public DateElement CreateDateElement() {
            DateTime fromDate = DateTime.Now;
            PCLFont font = PCLFonts.DaysBetweenDatesContentFont;
            font.Bold = true;
            Color textColor = TextColor;

            DateElement result = 
                new DateElement(fromDate, font, textColor);

            return result;
        }

        /// <summary>
        /// The press actions capture the context strongly, so the buttons keep it reachable even
        /// though the element only holds it weakly.
        /// </summary>
        public void CreateDateElements(DaysBetweenDatesContext context) {
            DateElement fromDateElement = CreateDateElement();
            this.FromDateButtonElement = new InvisibleButtonOverlayElement(fromDateElement);
            this.FromDateButtonElement.Button.PressAction = () => {
                context.FromButtonPressed();
            };

            DateElement toDateElement = CreateDateElement();
            this.ToDateButtonElement = new InvisibleButtonOverlayElement(toDateElement);

            this.ToDateButtonElement.Button.PressAction = () => {
                context.ToButtonPressed();
            };

            // The from-date starts as the active cell, whatever the context's ToDateActive says,
            // until Update is called.
            UpdateDateElementActive(fromDateElement, true);
            UpdateDateElementActive(toDateElement, false);
        }

        public static PCLFont GetOKCancelFont() {
            PCLFont font = PCLFonts.DaysBetweenDatesOKCancelFont;
            return font;
        }

        private void PopToBookmark() {
            NotificationKey key = DaysBetweenDatesContext.PopToBookmarkNotificationKey;
            NotificationCenter center = NotificationCenter.DefaultCenter;
            center.Post(key, this);
        }

        /// <summary>
        /// The screen is popped even when the context has been collected, so no result is inserted
        /// but the screen still closes.
        /// </summary>
        private void OKButtonPressed() {
            DaysBetweenDatesContext context = this.GetContext();

            if (context != null) {
                context.InsertResultIntoCalculator();
            }

            this.PopToBookmark();
        }

        public void CreateOKButton(DaysBetweenDatesContext context) {
            PCLFont font = GetOKCancelFont();

            string okString = "OK";
            AttributedString okAttributedString = 
                new AttributedString(okString, font, Color.White);

            string okStyleKey =
                "DaysBetweenDates." + "dateCalculator-OK";

            Action okAction = OKButtonPressed;

            ButtonElement okButtonElement = new ButtonElement(okAttributedString, okStyleKey, okAction);

            this.OKButton = okButtonElement;
        }

        public void CreateCancelButton(DaysBetweenDatesContext context) {
            string cancelStyleKey = "DaysBetweenDates." + "dateCalculator-cancel";

            Action cancelAction = PopToBookmark;

            PCLFont font = GetOKCancelFont();

            string cancelString = "Cancel";
            AttributedString cancelAttributedString = new AttributedString(cancelString, font, Color.White);

            ButtonElement cancelElement = 
                new ButtonElement(cancelAttributedString, cancelStyleKey, cancelAction);

            this.CancelButton = cancelElement;
        }

        /// <summary>
        /// Without a calculator context both buttons stay null. GetDefaultChildren filters them out
        /// and the layout skips arranging them.
        /// </summary>
        public void CreateButtons(DaysBetweenDatesContext context) {
            if (this.HasOKCancelButtons) {
                this.CreateOKButton(context);
                this.CreateCancelButton(context);
            }
        }

        public void CreateDash() {
            PCLFont font = PCLFonts.DaysBetweenDatesContentFont;

            TextElement dashElement = new TextElement("-", font, Color.Black);

            this.DashElement = dashElement;
        }

        public void CreateChildren(DaysBetweenDatesContext context) {
            this.CreateWasWillBeElement(context);
            this.CreateDateElements(context);
            this.CreateElapsedTimeElement(context);
            this.CreateButtons(context);
            this.CreateDash();
        }

        /// <summary>
        /// The order in this list is the child order. Null entries, such as the missing OK/Cancel
        /// buttons, are removed.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren() {
            var wasWillBeElement = this.WasWillBeElement;
            var fromDateButtonElement = this.FromDateButtonElement;
            var toDateButtonElement = this.ToDateButtonElement;
            var dashElement = this.DashElement;
            var elapsedTimeElement = this.ElapsedTimeElement;
            var okButton = this.OKButton;
            var cancelButton = this.CancelButton;

            List<IElement> elements =
                new List<IElement>() {
                    wasWillBeElement, fromDateButtonElement, dashElement, toDateButtonElement, elapsedTimeElement, okButton, cancelButton
                };

            elements.RemoveAll((element) =>
                element == null
            );

            return elements;
        }

        public RectangleF WasWillBeFrame(SizeF internalSize, float y) {
            var element = this.WasWillBeElement;
            float w = internalSize.Width;
            float h = GetWasWillBeHeight();
            float x = 0;
            RectangleF f = new RectangleF(x, y, w, h);
            return f;
        }

        public RectangleF ElapsedTimeFrame(SizeF internalSize, float y) {
            const float x = 0;
            float w = internalSize.Width;
            float h = this.GetElapsedHeight();
            RectangleF f = new RectangleF(x, y, w, h);

            return f;
        }

        public float GetDateHeight() {
            var dateElement = this.FromDateElement;
            var measured = dateElement.Measured;
            float height = measured.Height;
            return height;
        }

        public float GetWasWillBeHeight() {
            var c = this.WasWillBeElement;
            var measured = c.Measured;
            float height = measured.Height;
            return height;
        }

        public float GetElapsedHeight() {
            var c = this.ElapsedTimeElement;
            var measured = c.Measured;
            float rawHeight = measured.Height;
            // Rounded so the rows that follow start on whole-unit positions.
            float roundedHeight = rawHeight.RoundToFloat();
            return roundedHeight;
        }

        /// <summary>
        /// Reserves 39/95 of an inch on screen for the button row, and nothing when there are no
        /// buttons.
        /// </summary>
        public float GetOKHeight() {
            if (this.HasOKCancelButtons) {
                const float okCancelRatio = 39f / 95f;
                float height = Screen.MainScreen.ScreenInches(okCancelRatio);
                return height;
            } else {
                float height = 0;
                return height;
            }
        }

        public float GetCombinedChildrenHeight() {
            float dh = this.GetDateHeight();
            float wwh = this.GetWasWillBeHeight();
            float eh = this.GetElapsedHeight();
            float okh = this.GetOKHeight();
            float height = dh + wwh + eh + okh;
            return height;
        }

        private bool HasOKCancelButtons {
            get {
                DaysBetweenDatesContext context = this.GetContext();

                bool hasCalcContext = false;

                if (context != null) {
                    var calculatorContext = context.CalculatorContext;
                    hasCalcContext = calculatorContext != null;
                }

                return hasCalcContext;
            }
        }

        /// <summary>
        /// The share of leftover height used for each vertical gap. It is smaller when buttons are
        /// present, because the button row needs room.
        /// </summary>
        public float InternalMarginAsProportionOfAvailableSpace {
            get {
                if (this.HasOKCancelButtons) {
                    return .216f;
                }else {
                    return .27f;
                }
            }
        }

        public float VerticalMargin(SizeF internalSize) {
            float chHeight = GetCombinedChildrenHeight();
            float vMargin = InternalMarginAsProportionOfAvailableSpace;
            // Truncated to an integer. It goes negative if the children are taller than the
            // available height.
            float vSpace = (int)((internalSize.Height - chHeight) * vMargin);
            return vSpace;
        }

        public float DateY(SizeF internalSize) {
            float y = VerticalMargin(internalSize);
            return y;
        }

        /// <summary>
        /// The cell takes 43% of the width, capped at its measured width. For example, width 320
        /// gives 137.6, so with a measured width of 120 the result is 120.
        /// </summary>
        public float DateElementWidth(SizeF internalSize) {
            const float desiredWidthProportion = .43f;
            float desired = internalSize.Width * desiredWidthProportion;
            float base_ = this.FromDateButtonElement.Measured.Width;
            float dsLessThanBase = Math.Min(desired, base_);
            float result = dsLessThanBase.RoundToFloat();
            return result;
        }

        public void ArrangeDateElements(SizeF internalSize, float y) {
            var fromElement = this.FromDateButtonElement;
            var toElement = this.ToDateButtonElement;
            float w = DateElementWidth(internalSize);
            float h = fromElement.Measured.Height;
            float halfW = internalSize.Width / 2;
            // Each cell is centred in its own half. For example, width 320 and a cell of 120 gives
            // a margin of 20, so the cells sit at x=20 and x=180.
            float sideMargin = ((halfW - w) / 2).RoundToFloat();
            float halfX = (sideMargin + halfW).RoundToFloat();

            RectangleF fromFrame = new RectangleF(sideMargin, y, w, h);
            RectangleF toFrame = new RectangleF(halfX, y, w, h);

            fromElement.Arrange(fromFrame);
            toElement.Arrange(toFrame);
        }

        /// <summary>
        /// OK is the narrower of 1.1 inches and 37% of the width, with a height of 78/209 of its
        /// width. Its right edge sits 0.3 cm left of centre.
        /// </summary>
        private RectangleF OKFrame(SizeF internalSize, float y) {
            float internalWidth = internalSize.Width;
            float okw1 = Screen.MainScreen.ScreenInches(1.1f);
            const float widthProportion = .37f;
            float okw2 = (internalWidth * widthProportion).RoundToFloat();
            float widthMin = Math.Min(okw1, okw2);
            const float proportion = 78f / 209f;
            float okh = (widthMin * proportion).RoundToFloat();
            const float rightMarginCM = .3f;
            float okCmRightMargin = Screen.MainScreen.ScreenCM(rightMarginCM);
            float midX = internalWidth / 2;
            float okx = (midX - okCmRightMargin).RoundToFloat() - widthMin;
            RectangleF okFrame = new RectangleF(okx, y, widthMin, okh);
            return okFrame;
        }

        /// <summary>
        /// Mirrors OK around the centre: Cancel starts as far from the left edge as OK ends from
        /// the right, and shares OK's size and y.
        /// </summary>
        private RectangleF CancelFrame(SizeF internalSize, RectangleF okFrame) {
            float okRight = okFrame.Right;
            float canw = internalSize.Width - okRight;
            RectangleF cancelFrame = new RectangleF(canw, okFrame.Y, okFrame.Width, okFrame.Height);
            return cancelFrame;
        }

        public RectangleF DashFrame(SizeF internalSize, float midY){
            var dashElement = this.DashElement;
            SizeF measured = dashElement.Measured;
            float width = measured.Width;
            float height = measured.Height;

            float y = (midY - height / 2).RoundToFloat();

            float availableWidth = internalSize.Width - width;
            float frameX = (availableWidth / 2).RoundToFloat();

            RectangleF result = new RectangleF(frameX, y, width, height);

            return result;
        }

        /// <summary>
        /// Top to bottom: the dates, the was/will-be line, the elapsed time, then the buttons, each
        /// separated by the same vertical margin. The dash sits level with the middle of the date
        /// row.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize) {
            float vMargin = this.VerticalMargin(internalSize);
            
            float dateY = this.DateY(internalSize);
            this.ArrangeDateElements(internalSize, dateY);

            // Reads the from-cell's arranged frame, so ArrangeDateElements has to run before this.
            var t1TrBounds = this.FromDateButtonElement.Arranged;
            float b1 = t1TrBounds.Bottom;
            float midY1 = (t1TrBounds.Top + t1TrBounds.Bottom) / 2;
            float y2 = (b1 + vMargin);

            RectangleF dashFrame = this.DashFrame(internalSize, midY1);
            this.DashElement.Arrange(dashFrame);

            RectangleF wasWillBeFrame = this.WasWillBeFrame(internalSize, y2);
            float bwww = wasWillBeFrame.Bottom;
            float y3 = (bwww + vMargin);

            RectangleF elapsedTimeFrame = this.ElapsedTimeFrame(internalSize, y3);
            float bet = elapsedTimeFrame.Bottom;
            float y4 = (bet + vMargin);

            this.WasWillBeElement.Arrange(wasWillBeFrame);
            this.ElapsedTimeElement.Arrange(elapsedTimeFrame);

            if (this.HasOKCancelButtons) {
                RectangleF okFrame = this.OKFrame(internalSize, y4);
                RectangleF cancelFrame = this.CancelFrame(internalSize, okFrame);
                this.OKButton.Arrange(okFrame);
                this.CancelButton.Arrange(cancelFrame);
            }
        }
    }
}
