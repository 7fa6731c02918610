/*
 * Shows a date as two centred text lines over a background image: the weekday name on top and the
 * month, day and year below. The constructor stores the date, font and colour and then builds the
 * three children. UpdateDate and SetTextColor only change properties on children that already
 * exist, so they must not run before construction completes. The element's size comes from
 * measuring a sample text in the main font and doubling its height to fit the two lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal partial class DateElement: Element
	{
		/// <summary>
		/// Attributed string reused between measure passes: each call passes it back into SansColor
		/// together with the sizing text and font.
		/// </summary>
		AttributedString _WorkString;

		public void SetTextColor(Color textColor)
		{
			TextColor = textColor;
			WeekdayElement.TextColor = textColor;
			MonthDayYearElement.TextColor = textColor;
		}

		/// <summary>
		/// Recomputes both texts from the new date and pushes them into the existing text children.
		/// Passing false skips the invalidation and leaves redrawing to the caller.
		/// </summary>
		public void UpdateDate(DateTime date, bool invalidate)
		{
			Date = date;
			var wmText = WeekdayText;
			WeekdayElement.Text = wmText;
			var mdText = MonthDayYearText;
			MonthDayYearElement.Text = mdText;

			if (invalidate)
			{
				Invalidate(Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDraw);
			}
		}

		public CommonFont WeekdayFont => Font.Times(0.88f);
		
		/// <summary>
		/// DayOfWeek.ToString() gives the enum member name, so this text does not follow the
		/// current culture.
		/// </summary>
		public string WeekdayText => Date.DayOfWeek.ToString();

		/// <summary>
		/// Four or more M letters give the full month name, followed by the day without padding and
		/// the four-digit year.
		/// </summary>
		public string MonthDayYearText => Date.ToString("MMMMM d, yyyy");
		
		public void CreateWeekday()
		{
			var font = WeekdayFont;
			var textColor = TextColor;
			// WeekdayFont derives from Font, so Font must already be set when this runs, as the
			// constructor ensures.
			var attributedString = AttributedStrings.CreateOrUpdate(WeekdayText, font, textColor);
			attributedString.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center;
			var textElement = new TextElement(this, attributedString);
			WeekdayElement = textElement;
		}

		public void CreateMonthDayYear()
		{
			var monthDayYear = MonthDayYearText;
			var textColor = TextColor;
			var font = Font;
			var attributedString = AttributedStrings.CreateOrUpdate(monthDayYear, font, textColor);
			attributedString.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center;
			var textElement = new TextElement(this, attributedString);
			MonthDayYearElement = textElement;
        }

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			var weekdayElement = WeekdayElement;
			var monthDayYearElement = MonthDayYearElement;
			var backgroundImage = BackgroundImage;
			return new List<IElement> {backgroundImage, weekdayElement, monthDayYearElement};
		}
		
		public void CreateBackgroundImage()
		{
			var imagePath = BackgroundImagePath;
			var circularPadding = ThicknessF.ProportionalThicknessCM(0.1f);
			var imageElement = ImageElements.FromPath(this, imagePath, circularPadding);
			BackgroundImage = imageElement;
		}
		
		public void CreateChildren()
		{
			CreateBackgroundImage();
			CreateWeekday();
			CreateMonthDayYear();
		}

		public DateElement (IElement parent, DateTime date, CommonFont font, Color textColor): base(parent)
		{
			Date = date;
			Font = font;
			TextColor = textColor;

			CreateChildren();
		}

		/// <summary>
		/// Both text lines get the full width. The 0.5 nail fractions centre them horizontally,
		/// while 0 and 1 place the weekday at the top and the date line at the bottom. The
		/// background is arranged over the whole internal area.
		/// </summary>
		public override void UnadjustedArrangeChildren (SizeF internalSize)
		{
			WeekdayElement.ArrangeWithNail(internalSize, 0.5f, 0, 0.5f, 0, internalSize.Width);
			MonthDayYearElement.ArrangeWithNail(internalSize, 0.5f, 1, 0.5f, 1, internalSize.Width);
			BackgroundImage.Arrange(internalSize.ToRectangleF());
		}

		/// <summary>
		/// Ignores the available size. Example: a sample text measuring 80.3 by 20 gives a width of
		/// 81.3 before rounding and a height of 40, room for two lines of the main font, although
		/// the weekday line uses the 0.88 scaled font.
		/// </summary>
		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			var font = Font;
			var testString = TestTextForSizing;
			_WorkString = AttributedStrings.SansColor(testString, font, _WorkString);
			var testTextSize = WJOperatingSystem.TS.BoundingRectangle(_WorkString).Size;
			var width = (testTextSize.Width + 1).RoundToFloat();
			var height = (testTextSize.Height*2).RoundToFloat();
			return new SizeF(width, height);
		}
	}
}
