/*
 * Shows the from and to dates of a days-between-dates calculation as two tappable date buttons
 * separated by a dash, followed by a was/will-be line, the elapsed-time text and, when the context
 * has a calculator context, OK and Cancel buttons. The context is held only weakly. Date button
 * presses call back into it, OK also inserts the result into the calculator, and both OK and
 * Cancel then post a pop-to-bookmark notification. Update copies the context's active side, dates
 * and texts onto the children. Layout stacks the rows top to bottom, spacing them with one margin
 * derived from the spare height.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
    internal partial class DaysBetweenDatesDisplayElement
        : Element
    {
        /// <summary>
        /// Returns null when no reference was stored; otherwise it returns whatever TryGetTarget
        /// yields for the weakly held context.
        /// </summary>
        public DaysBetweenDatesContext GetContext()
        {
            var reference = this.ContextReference;
            DaysBetweenDatesContext context = null;
            if (reference != null)
            {
                context = reference.TryGetTarget<DaysBetweenDatesContext>();
            }
            return context;
        }

        /// <summary>
        /// The date element is the content created inside the from-date overlay button; the
        /// property is null if that content is not a DateElement.
        /// </summary>
        public DateElement FromDateElement
        {
            get
            {
                var element = this.FromDateButtonElement.Content as DateElement;
                return element;
            }
        }

        public DateElement ToDateElement
        {
            get
            {
                var element = this.ToDateButtonElement.Content as DateElement;
                return element;
            }
        }

        /// <summary>
        /// An active date shows its background image and blue text (RGB 4, 118, 255); an inactive
        /// one hides the image and uses black text.
        /// </summary>
        public void UpdateDateElementActive(DateElement dateElement, bool active)
        {
            bool hidden = !active;
            dateElement.BackgroundImage.SetIsHidden(value: hidden);
            Color textColor;
            if (active == true)
            {
                textColor = Color.FromArgb(red: 4, green: 118, blue: 255);
            }
            else
            {
                textColor = Color.Black;
            }
            dateElement.SetTextColor(textColor: textColor);
        }

        /// <summary>
        /// Exactly one side is highlighted: the to-date when ToDateActive is true, the from-date
        /// otherwise.
        /// </summary>
        public void Update(DaysBetweenDatesContext context)
        {
            var toDateActive = context.ToDateActive;
            this.UpdateDateElementActive(
                dateElement: this.ToDateElement,
                active: toDateActive
            );
            this.UpdateDateElementActive(
                dateElement: this.FromDateElement,
                active: !toDateActive
            );
            // Both dates are updated with invalidate: false, and one InvalidateTree over all
            // children for frame, background and draw follows them.
            var fromDate = context.FromDate;
            this.FromDateElement.UpdateDate(date: fromDate, invalidate: false);
            var toDate = context.ToDate;
            this.ToDateElement.UpdateDate(date: toDate, invalidate: false);
            this.InvalidateTree
            (
                childTypes: ElementChildTypes.All,
                invalidationType: Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDraw
            );
            this.UpdateWasWillBeText(context: context);
            this.UpdateElapsedTimeText(context: context);
        }

        public Color TextColor
        {
            get
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// The elapsed time is drawn bold and centered; its text is read from the context here and
        /// replaced on each Update.
        /// </summary>
        public void CreateElapsedTimeElement(DaysBetweenDatesContext context)
        {
            var color = this.TextColor;
            var font = CalculatorFonts.DaysBetweenDatesContentFont();
            font.SetBold(value: true);
            var text = context.GetElapsedTimeText();
            var element = new TextElement
            (
                parent: this,
                text: text,
                font: font,
                color: color,
                horizontalAlignment: HorizontalAlignmentEnum.Center
            );
            this.ElapsedTimeElement = element;
        }

        public void CreateWasWillBeElement(DaysBetweenDatesContext context)
        {
            var color = this.TextColor;
            var font = CalculatorFonts.DaysBetweenDatesContentFont();
            var text = context.GetWasWillBeText();
            var element = new TextElement
            (
                parent: this,
                text: text,
                font: font,
                color: color,
                horizontalAlignment: HorizontalAlignmentEnum.Center
            );
            this.WasWillBeElement = element;
        }

        public void UpdateWasWillBeText(DaysBetweenDatesContext context)
        {
            var text = context.GetWasWillBeText();
            WasWillBeElement.Text = text;
        }

        public void UpdateElapsedTimeText(DaysBetweenDatesContext context)
        {
            var text = context.GetElapsedTimeText();
            ElapsedTimeElement.Text = text;
        }

        /// <summary>
        /// The date shown starts as the current time; the real from and to dates arrive through
        /// Update.
        /// </summary>
        public IElement CreateDateElement(IElement parent)
        {
            var date = DateTime.Now;
            var color = this.TextColor;
            var font = CalculatorFonts.DaysBetweenDatesContentFont();
            font.SetBold(value: true);
            var element = new DateElement
            (
                parent: parent,
                date: date,
                font: font,
                textColor: color
            );
            return element;
        }

        /// <summary>
        /// Each overlay button builds its content through the given creator, and that content is
        /// read back through Content; the from-date starts active and the to-date inactive.
        /// </summary>
        public void CreateDateElements(DaysBetweenDatesContext context)
        {
            Func<IElement, IElement> fromDateCreator = delegate(IElement e)
            {
                var element = this.CreateDateElement(parent: e);
                return element;
            };
            Action toButtonAction = delegate()
            {
                context.ToButtonPressed();
            };
            Action fromButtonAction = delegate()
            {
                context.FromButtonPressed();
            };
            var fromElement = new InvisibleButtonOverlayElement
            (
                parent: this,
                createContent: fromDateCreator,
                pressAction: fromButtonAction
            );
            this.FromDateButtonElement = fromElement;
            // The to-date side passes the method group directly; it creates the same kind of
            // element as the from-date delegate.
            Func<IElement, IElement> toDateCreator = this.CreateDateElement;
            var toElement = new InvisibleButtonOverlayElement
            (
                parent: this,
                createContent: toDateCreator,
                pressAction: toButtonAction
            );
            this.ToDateButtonElement = toElement;
            var fromDateElement = fromElement.Content as DateElement;
            var toDateElement = toElement.Content as DateElement;
            this.UpdateDateElementActive(dateElement: fromDateElement, active: true);
            this.UpdateDateElementActive(dateElement: toDateElement, active: false);
        }

        public static CommonFont GetOKCancelFont()
        {
            var font =
                CalculatorFonts.DaysBetweenDatesOKCancelFont();
            return font;
        }

        /// <summary>
        /// Posts PopToBookmarkRequest with the context, which may be null. Both OK and Cancel end up here.
        /// </summary>
        private void PopToBookmark()
        {
            var context = this.GetContext();
            var notificationCenter = WJNotificationCenter.DefaultCenter;
            notificationCenter.Post
            (
                key: NotificationKey.PopToBookmarkRequest,
                sender: context
            );
        }

        /// <summary>
        /// The result is inserted only while the context is still reachable; the pop request is
        /// posted either way.
        /// </summary>
        private void OKButtonPressed()
        {
            var context = this.GetContext();
            if (context != null)
            {
                context.InsertResultIntoCalculator();
            }
            this.PopToBookmark();
        }

        /// <summary>
        /// The OK label is built from a font fetched once here, while Cancel below passes a font
        /// getter instead.
        /// </summary>
        public void CreateOKButton(DaysBetweenDatesContext context)
        {
            var font = GetOKCancelFont();
            var asAS = AttributedStrings.CreateOrUpdate
            (
                "OK",
                font: font,
                color: Color.White
            );
            string accessibilityName = "MiscButtons.OK";
            Action okButtonPressedAction = this.OKButtonPressed;
            var buttonElement = ButtonElements.Create
            (
                parent: this,
                attributedText: asAS,
                accessibilityTextOverride: accessibilityName,
                pressAction: okButtonPressedAction,
                bitmapPath: null,
                foregroundImagePath: null,
                rightClickMenuGetter: null
            );
            this.OKButton = buttonElement;
        }

        /// <summary>
        /// Cancel only posts the pop request and inserts nothing into the calculator.
        /// </summary>
        public void CreateCancelButton(DaysBetweenDatesContext context)
        {
            var accessibilityName = "MiscButtons.cancel";
            Action action = this.PopToBookmark;
            Func<CommonFont> fontFunction = delegate()
            {
                var font = DaysBetweenDatesDisplayElement.GetOKCancelFont();
                return font;
            };
            var asAs = AttributedStrings.CreateOrUpdate
            (
                "Cancel",
                fontGetter: fontFunction,
                color: Color.White
            );
            var buttonElement = ButtonElements.Create
            (
                parent: this,
                attributedText: asAs,
                accessibilityTextOverride: accessibilityName,
                pressAction: action,
                bitmapPath: null,
                foregroundImagePath: null,
                rightClickMenuGetter: null
            );
            this.CancelButton = buttonElement;
        }

        /// <summary>
        /// Without a calculator context both buttons stay null; the children list drops nulls, and
        /// arrangement skips the buttons when HasOKCancelButtons is false.
        /// </summary>
        public void CreateButtons(DaysBetweenDatesContext context)
        {
            var hasOkCancelButtons = this.HasOKCancelButtons;
            if (hasOkCancelButtons == true)
            {
                this.CreateOKButton(context: context);
                this.CreateCancelButton(context: context);
            }
        }

        public void CreateDash()
        {
            var font = CalculatorFonts.DaysBetweenDatesContentFont();
            var element = new TextElement
            (
                parent: this,
                text: "-",
                font: font,
                color: Color.Black
            );
            this.DashElement = element;
        }

        public void CreateChildren(DaysBetweenDatesContext context)
        {
            this.CreateWasWillBeElement(context: context);
            this.CreateDateElements(context: context);
            this.CreateElapsedTimeElement(context: context);
            this.CreateButtons(context: context);
            this.CreateDash();
        }

        /// <summary>
        /// The order is was/will-be text, from date, dash, to date, elapsed time, then OK and
        /// Cancel; the null buttons of a display without OK and Cancel are removed.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var basic_element = this.WasWillBeElement;
            var date_element_f = this.FromDateButtonElement;
            var date_element_t = this.ToDateButtonElement;
            var dash_element = this.DashElement;
            var elapsed_element = this.ElapsedTimeElement;
            var ok_element = this.OKButton;
            var cancel_element = this.CancelButton;
            var list = new List<IElement>()
            {
                basic_element,
                date_element_f,
                dash_element,
                date_element_t,
                elapsed_element,
                ok_element,
                cancel_element
            };
            list.RemoveAll
            (
                delegate(IElement element)
                {
                    return element == null;
                }
            );
            return list;
        }

        public RectangleF WasWillBeFrame(SizeF internalSize, float y)
        {
            var basicElement = this.WasWillBeElement;
            float internalWidth = internalSize.Width;
            float basicHeight = this.GetWasWillBeHeight();
            float x = 0f;
            var basicFrame = new RectangleF
            (
                x: x,
                y: y,
                width: internalWidth,
                height: basicHeight
            );
            return basicFrame;
        }

        public RectangleF ElapsedTimeFrame(SizeF internalSize, float y)
        {
            float x = 0f;
            float width = internalSize.Width;
            float height = this.GetElapsedHeight();
            var frame = new RectangleF(x: x, y: y, width: width, height: height);
            return frame;
        }

        /// <summary>
        /// Uses the inner DateElement's measured height, which feeds the margin calculation.
        /// </summary>
        public float GetDateHeight()
        {
            var fromDateElement = this.FromDateElement;
            var measured = fromDateElement.Measured;
            var height = measured.Height;
            return height;
        }

        public float GetWasWillBeHeight()
        {
            var basicElement = this.WasWillBeElement;
            var basicMeasured = basicElement.Measured;
            float basicHeight = basicMeasured.Height;
            return basicHeight;
        }

        public float GetElapsedHeight()
        {
            var elapsedElement = this.ElapsedTimeElement;
            var elapsedMeasured = elapsedElement.Measured;
            // Only the elapsed height is rounded before use.
            float elapsedHeight = elapsedMeasured.Height.RoundToFloat();
            return elapsedHeight;
        }

        /// <summary>
        /// The height reserved for the button row is a fixed physical size converted through
        /// ScreenInches, or zero when there are no buttons.
        /// </summary>
        public float GetOKHeight()
        {
            float ok_height;
            var hasOkCancelButtons = this.HasOKCancelButtons;
            if (hasOkCancelButtons == true)
            {
                float okHeightInInches = 0.41052634f;
                ok_height = Screen.MainScreen.ScreenInches
                (
                    inches: okHeightInInches
                );
            }
            else
            {
                ok_height = 0f;
            }
            return ok_height;
        }

        /// <summary>
        /// This is the sum of the four row heights; the dash is not counted because it sits on the
        /// date row.
        /// </summary>
        public float GetCombinedChildrenHeight()
        {
            float date_height = this.GetDateHeight();
            float basic_height = this.GetWasWillBeHeight();
            float elapsed_height = this.GetElapsedHeight();
            float ok_height = this.GetOKHeight();
            float combinedHeight = date_height + basic_height
                                   + elapsed_height +
                                   ok_height;
            return combinedHeight;
        }

        /// <summary>
        /// True only while the context is still reachable and has a CalculatorContext. The same
        /// check decides button creation, the OK row height, the margin proportion and whether the
        /// buttons are arranged.
        /// </summary>
        private bool HasOKCancelButtons
        {
            get
            {
                var context = this.GetContext();
                var calculatorContext =
                    context?.CalculatorContext;
                var hasOkCancelButtons = calculatorContext != null;
                return hasOkCancelButtons;
            }
        }

        /// <summary>
        /// This is the share of the spare height each gap takes. With buttons, four gaps (above the
        /// dates and before was/will-be, elapsed time and OK) use 4 × 0.216 = 86.4% of it; without
        /// buttons, three gaps use 3 × 0.27 = 81%.
        /// </summary>
        public float InternalMarginAsProportionOfAvailableSpace
        {
            get
            {
                float marginProp;
                var hasOkCancelButtons = this.HasOKCancelButtons;
                if (hasOkCancelButtons == true)
                {
                    marginProp = 0.216f;
                }
                else
                {
                    marginProp = 0.27f;
                }

                return marginProp;
            }
        }

        /// <summary>
        /// The spare height is the internal height minus the combined row heights, scaled and then
        /// truncated toward zero by the int cast. For example, height 600, rows totalling 200 and
        /// buttons present give 400 × 0.216 = 86.4, so the margin is 86. If the rows are taller
        /// than the area, the margin is negative.
        /// </summary>
        public float VerticalMargin(SizeF internalSize)
        {
            float combinedHeight = this.GetCombinedChildrenHeight();
            float marginProp = this.InternalMarginAsProportionOfAvailableSpace;
            float verticalMargin = (int)
            (
                (internalSize.Height - combinedHeight) * marginProp
            );
            return verticalMargin;
        }

        /// <summary>
        /// This equals the margin: the date row starts one margin below the top.
        /// </summary>
        public float DateY(SizeF internalSize)
        {
            float marginHeight = this.VerticalMargin(internalSize: internalSize);
            float y = marginHeight;
            return y;
        }

        /// <summary>
        /// The width is 43% of the internal width, capped at the from-date button's measured width
        /// and then rounded. For width 400 and a measured width of 150, the result is min(172, 150)
        /// = 150.
        /// </summary>
        public float DateElementWidth(SizeF internalSize)
        {
            float oldHalfWidth = internalSize.Width * 0.43f;
            var fromDateElement = this.FromDateButtonElement;
            var measured = fromDateElement.Measured;
            float maxWidth = measured.Width;
            float halfWidth = oldHalfWidth;
            halfWidth = Math.Min(halfWidth, maxWidth);
            halfWidth = halfWidth.RoundToFloat();
            return halfWidth;
        }

        /// <summary>
        /// Each date button is centered within its half of the width, and both use the given y and
        /// the from button's measured height. With width 400 and button width 150, thirdWidth is
        /// 200, fromX = (200 − 150) / 2 = 25 and toX = 225.
        /// </summary>
        public void ArrangeDateElements(SizeF internalSize, float y)
        {
            var fromElement = this.FromDateButtonElement;
            var toElement = this.ToDateButtonElement;
            var width = this.DateElementWidth(internalSize: internalSize);
            var fromMeasured = fromElement.Measured;
            var height = fromMeasured.Height;
            var thirdWidth = internalSize.Width / 2f;
            float fromX;
            fromX = (thirdWidth - width) / 2f;
            fromX = fromX.RoundToFloat();
            float toX = fromX + thirdWidth;
            toX = toX.RoundToFloat();
            var fromFrame = new RectangleF
            (
                x: fromX,
                y: y,
                width: width,
                height: height
            );
            var toFrame = new RectangleF
            (
                x: toX,
                y: y,
                width: width,
                height: height
            );
            fromElement.Arrange(fromFrame);
            toElement.Arrange(toFrame);
        }

        /// <summary>
        /// Width is the smaller of 1.1 inches in screen units and 37% of the internal width, and
        /// height is that width times 0.37320575. The x value places the button's right edge 0.3 cm
        /// left of the center. For width 400, if 1.1 inches came to 120 units and 0.3 cm to 12,
        /// width would be 120 and x = 188 − 120 = 68.
        /// </summary>
        private RectangleF OKFrame(SizeF internalSize, float y)
        {
            float internalWidth = internalSize.Width;
            var inchBasedWidth = Screen.MainScreen.ScreenInches
            (
                inches: 1.1f
            );
            var proportionalWidth =
                (internalWidth * 0.37f).RoundToFloat();
            float width = Math.Min(inchBasedWidth, proportionalWidth);
            var height =
                (width * 0.37320575f).RoundToFloat();
            float x = (internalWidth / 2f - Screen.MainScreen.ScreenCM(cm: 0.3f)).RoundToFloat() - width;
            var frame = new RectangleF(x: x, y: y, width: width, height: height);
            return frame;
        }

        /// <summary>
        /// Mirrors the OK frame across the vertical center, so Cancel's left edge is as far from
        /// the center as OK's right edge. With OK ending at 188 in a 400-wide area, Cancel starts
        /// at 212.
        /// </summary>
        private RectangleF CancelFrame(SizeF internalSize, RectangleF okFrame)
        {
            var okRight = okFrame.Right;
            var internalWidth = internalSize.Width;
            var minX = internalWidth - okRight;
            var cancelFrame = new RectangleF
            (
                x: minX,
                y: okFrame.Y,
                width: okFrame.Width,
                height: okFrame.Height
            );
            return cancelFrame;
        }

        /// <summary>
        /// The dash is centered horizontally and vertically centered on midY, the middle of the
        /// date row.
        /// </summary>
        public RectangleF DashFrame(SizeF internalSize, float midY)
        {
            var measured = this.DashElement.Measured;
            float width = measured.Width;
            float height = measured.Height;
            float y = (midY - (height / 2f)).RoundToFloat();
            float x = (internalSize.Width - width) / 2f;
            x = x.RoundToFloat();
            var dashFrame = new RectangleF
            (
                x: x,
                y: y,
                width: width,
                height: height
            );
            return dashFrame;
        }

        /// <summary>
        /// Rows stack top to bottom with one margin before each: the dates at y = margin, then the
        /// was/will-be line, the elapsed time and the button row. The date buttons must be arranged
        /// first, because the dash position and the next row's y are read from the from button's
        /// Arranged frame.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var margin = this.VerticalMargin(internalSize: internalSize);
            var dateY = margin;
            this.ArrangeDateElements(internalSize: internalSize, y: dateY);
            var fromFrame = this.FromDateButtonElement.Arranged;
            var fromBottom = fromFrame.Bottom;
            var midY = (fromFrame.Top + fromFrame.Bottom) / 2f;
            var wwInY = fromBottom + margin;
            var dashFrame = this.DashFrame(internalSize: internalSize, midY: midY);
            this.DashElement.Arrange(dashFrame);
            var wwFrame = this.WasWillBeFrame(internalSize: internalSize, y: wwInY);
            var wwBottom = wwFrame.Bottom;
            var etInY = wwBottom + margin;
            var etFrame = this.ElapsedTimeFrame(internalSize: internalSize, y: etInY);
            var etBottom = etFrame.Bottom;
            var okInY = etBottom + margin;
            this.WasWillBeElement.Arrange(wwFrame);
            this.ElapsedTimeElement.Arrange(etFrame);
            // The OK row position is computed in every case but used only when the buttons exist.
            var hasOkCancelButtons = this.HasOKCancelButtons;
            if (hasOkCancelButtons == true)
            {
                var okFrame = this.OKFrame(internalSize: internalSize, y: okInY);
                var cancelFrame = this.CancelFrame(internalSize: internalSize, okFrame: okFrame);
                this.OKButton.Arrange(okFrame);
                this.CancelButton.Arrange(cancelFrame);
            }
        }

        public DaysBetweenDatesDisplayElement(IElement parent, DaysBetweenDatesContext context)
            : base(parent: parent)
        {
            // The weak reference is stored before CreateChildren because CreateButtons, through
            // HasOKCancelButtons, reads the context back through it.
            this.ContextReference = new WeakReference<DaysBetweenDatesContext>(target: context);
            this.CreateChildren(context: context);
        }
    }
}
