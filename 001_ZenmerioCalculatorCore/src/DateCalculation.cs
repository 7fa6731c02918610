/*
 * Splits the span between two dates into years, months, weeks and days, following the chosen
 * calculation type, and formats the result as text. A unit that the type does not ask for is left
 * at -1, and both GetAmountOfLargestDefinedUnit and ToString read -1 as "not used". The
 * constructor works from the largest unit down: years move fromDate forward, months are counted
 * from the original start date, the remaining span is rounded to whole days, and those days may
 * then be split into weeks.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core
{
	class DateCalculation
	{
		public enum DateCalculationType
		{
			Days,
			WeeksDays,
			MonthsDays,
			YearsMonthsDays
		}
		public static bool CalculationTypeHasYears(DateCalculationType type)
		{
			return type == DateCalculationType.YearsMonthsDays;
		}
		public static bool CalculationTypeHasMonths(DateCalculationType type)
		{
			return type == DateCalculationType.YearsMonthsDays || type == DateCalculationType.MonthsDays;
		}
		public static bool CalculationTypeHasWeeks(DateCalculationType type)
		{
			return type == DateCalculationType.WeeksDays;
		}

		public int Days { get; set; }
		public int Weeks { get; set; }
		public int Months { get; set; }
		public int Years { get; set; }

		/// <summary>
		/// Gives the first unit that is not -1, checking years, then months, then weeks, then days.
		/// For 0 years, 3 months it returns 0.
		/// </summary>
		public int GetAmountOfLargestDefinedUnit()
		{
			var potentiallyReturn = Years;
			if (potentiallyReturn >= 0)
				return potentiallyReturn;
			potentiallyReturn = Months;
			if (potentiallyReturn >= 0)
				return potentiallyReturn;
			potentiallyReturn = Weeks;
			if (potentiallyReturn >= 0)
				return potentiallyReturn;
			return Days;
		}


		/// <summary>
		/// AddYears turns 29 February into 28 February in a non-leap year. So 2020-02-29 to
		/// 2021-02-28 is not an overshoot and counts as 1 year.
		/// </summary>
		public static int FindYears(DateTime fromDate, DateTime toDate)
		{
			int yearsDifference = fromDate.Year;
			var candidateYears = toDate.Year - yearsDifference;
			var advanceFromToBy = fromDate.AddYears(candidateYears);
			if (advanceFromToBy.CompareTo(toDate) > 0)
			{
				return candidateYears - 1;
			}
			return candidateYears;
		}
		/// <summary>
		/// Whole months: the month difference, minus one if adding it to fromDate overshoots.
		/// AddMonths keeps the day or takes the month's last, so 2020-02-29 to 2024-02-28 gives
		/// 48 - 1 = 47 (2024-01-29 and 30 days).
		/// </summary>
		public static int FindMonths(DateTime fromDate, DateTime toDate)
		{
			var months = 12 * (toDate.Year - fromDate.Year) + toDate.Month - fromDate.Month;
			if (fromDate.AddMonths(months).CompareTo(toDate) > 0)
			{
				months--;
			}
			return months;
		}
		public static int FindDays(DateTime fromDate, DateTime toDate)
		{
			// Rounds the total days, including any time-of-day part, to the nearest whole day.
			// Math.Round rounds midpoints to even, so 2.5 days gives 2.
			var difference = (int)Math.Round((toDate - fromDate).TotalDays);
			return difference;
		}

		public DateCalculation(DateTime fromDate, DateTime toDate, DateCalculationType calculationType)
		{
			var fromString = fromDate.ToString();
			var toString = toDate.ToString();
			var timeSpan = toDate - fromDate;
			var hoursInTimespan = timeSpan.TotalHours;
			// -1 marks a unit as not computed for this calculation type.
			int years = -1;
			int months = -1;
			int days = -1;
			int weeks = -1;
			void calculateYears()
			{
				years = FindYears(fromDate, toDate);
				fromDate = fromDate.AddYears(years);
			}
			// Months count from the first date itself: one moved on by years may have lost its
			// day (29 February becomes 28 February).
			var startDate = fromDate;
			void calculateMonths()
			{
				// Math.Max keeps MonthsDays, where years stays -1, from subtracting -12 months.
				var yearMonths = 12 * Math.Max(years, 0);
				months = FindMonths(startDate, toDate) - yearMonths;
				fromDate = startDate.AddMonths(yearMonths + months);
			}
			// With 17 days this gives 2 weeks and 3 days. Integer division truncates toward zero,
			// so -10 days gives -1 week and -3 days.
			void calculateWeeks()
			{
				weeks = days / 7;
				days = days % 7;
			}

			var hasYears = CalculationTypeHasYears(calculationType);
			var hasWeeks = CalculationTypeHasWeeks(calculationType);
			var hasMonths = CalculationTypeHasMonths(calculationType);

			// Example for YearsMonthsDays, 2020-01-15 to 2021-03-20. That is 1 year, then 14
			// months in total minus 12, which gives 2 months, ending at 2021-03-15. That leaves 5
			// days.
			if (hasYears)
				calculateYears();
			if (hasMonths)
				calculateMonths();
			days = FindDays(fromDate, toDate);

			if (hasWeeks)
				calculateWeeks();

			Years = years;
			Months = months;
			Weeks = weeks;
			Days = days;
		}

		public DateCalculation(int days, int weeks, int months, int years)
		{
			Days = days;
			Weeks = weeks;
			Months = months;
			Years = years;
		}

		public override string ToString()
		{
			int years = this.Years;
			int months = this.Months;
			int days = this.Days;
			int weeks = this.Weeks;

			string yearsString = years.SingularOrPluralString("year", null, true);
			string monthsString = months.SingularOrPluralString("month");
			string weeksString = weeks.SingularOrPluralString("week");
			string daysString = days.SingularOrPluralString("day");

			// Years count only when above zero, while the other units count when they are zero or
			// more.
			int magnitudesCount = 0;

			if (years > 0)
				magnitudesCount++;
			if (months >= 0)
				magnitudesCount++;
			if (weeks >= 0)
				magnitudesCount++;
			if (days >= 0)
				magnitudesCount++;
			string response;
			switch (magnitudesCount)
			{
				// With zero or one unit counted, only the days are shown.
				case 0:
				case 1:
					response = daysString;
					break;
				// With two units, weeks are preferred over months as the partner of days.
				case 2:
					if (weeks >= 0)
						response = weeksString + " and " + daysString;
					else
					if (months >= 0)
						response = monthsString + " and " + daysString;
					else
						response = daysString;
					break;
				case 3:
					if (years >= 0)
						response = yearsString + ", " + monthsString + ", and " + daysString;
					else
					if (months >= 0)
						response = months + " and " + daysString;
					else
						response = daysString;
					break;
				// Four counted units, which only the field-setting constructor can produce, end
				// here with an InvalidOperationException.
				default:
					CommonDebug.UnexpectedInputBreakpoint();
					throw new InvalidOperationException();
			}
			return response;
		}


	}
}
