/*
 * Screen context for counting the time between two dates, shown on its own or linked to a
 * calculator's current expression. It holds a from date, a to date, a flag for which date the
 * picker edits, and the unit type. Button and picker handlers change that state and then call
 * Update, so the cached DaysBetweenDatesElement redraws from it. Dates are kept in order, and the
 * result is built as a DateCalculation on demand. When linked, the result can be inserted into the
 * calculator expression.
 */
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Collections;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using System;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts {
  using Zenmerio.Common.ListPick;

  internal class DaysBetweenDatesContext : ScreenContext {

    public DateTime FromDate {
      get;
      set;
    }
    public DateTime ToDate {
      get;
      set;
    }
    public bool ToDateActive {
      get;
      set;
    }
    public DateCalculation.DateCalculationType CalculationType {
      get;
      set;
    }

    /// <summary>
    /// Gives three successively shorter titles when asked to try hard or when not linked to a
    /// calculator, and returns null otherwise.
    /// </summary>
    public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
      if (tryHard || (this.CalculatorContext == null)) {
        var titles = new List<string>() { "Days between Dates", "Days Between", "Days" };
        return TitleBarInfos.FromTitles(titles);
      }
      return null;
    }

    /// <summary>
    /// The index is cast straight to DateCalculationType, so the bar button order must match the
    /// enum's values.
    /// </summary>
    public void BarButtonPressedAtIndex(int index) {
      var type = (DateCalculation.DateCalculationType)index;
      this.CalculationType = type;
      this.Update();
    }

    protected override IElement CreateElement() {
      var data = new Graphics.DaysBetweenDates.DaysBetweenDatesElement(null, this);
      return data;
    }

    public Graphics.DaysBetweenDates.DaysBetweenDatesElement GetDaysBetweenDatesElement() {
      var data = this.GetCacheElement() as Graphics.DaysBetweenDates.DaysBetweenDatesElement;
      return data;
    }

    /// <summary>
    /// Keeps FromDate no later than ToDate. Example: To is the 5th and From is active. Picking the
    /// 10th swaps them to From 5th, To 10th and flips the active flag to To, so it still points at
    /// the date just picked.
    /// </summary>
    public void CheckForSwap() {
      var month = this.FromDate;
      var year = this.ToDate;

      if (month.CompareTo(year) == 1) {
        this.ToDate = month;
        this.FromDate = year;
        this.ToDateActive = !this.ToDateActive;
      }
    }

    public void FromButtonPressed() {
      this.ToDateActive = false;
      this.Update();
    }

    public void ToButtonPressed() {
      this.ToDateActive = true;
      this.Update();
    }

    public void Update() {
      this.GetDaysBetweenDatesElement().Update(this);
    }

    public DateTime GetActiveDate() {
      if (this.ToDateActive == false) {
        return this.FromDate;
      } else {
        return this.ToDate;
      }
    }

    public void DateSelected(DateTime dt) {
      if (this.ToDateActive) {
        this.ToDate = dt;
      } else {
        this.FromDate = dt;
      }
      this.CheckForSwap();
      this.Update();
    }

    /// <summary>
    /// Midnight of today's local date, so comparisons with picked dates work by whole day.
    /// </summary>
    public static DateTime GetStartOfCurrentDay() {
      var current = DateTime.Now;
      var year = current.Year;
      var day = current.Day;
      var month = current.Month;
      var now = new DateTime(year, month, day);
      return now;
    }

    public DateCalculation GetCurrentDateCalculation() {
      var firstDate = this.FromDate;
      var secondDate = this.ToDate;
      var data = new DateCalculation(firstDate, secondDate, this.CalculationType);
      return data;
    }

    public string GetElapsedTimeText() {
      var data = this.GetCurrentDateCalculation();
      return data.ToString();
    }

    /// <summary>
    /// Compares ToDate with today's midnight. A ToDate of today itself gives "was"; only a later
    /// day gives "will be".
    /// </summary>
    public string GetWasWillBeText() {
      var today = GetStartOfCurrentDay();
      var otherDate = this.ToDate;
      if (otherDate.CompareTo(today) == 1) {
        return "will be";
      } else {
        return "was";
      }
    }

    public ICurrentExpressionContext CalculatorContext {
      get;
      set;
    }

    /// <summary>
    /// Does nothing when not linked. The amount of the largest defined unit becomes a token named
    /// by the number in parentheses, so 42 gives "(42)" with value 42.0. The token is inserted at
    /// the cursor, and Notify tells observers the expression changed.
    /// </summary>
    public void InsertResultIntoCalculator() {
      var elapsed = this.GetCurrentDateCalculation().GetAmountOfLargestDefinedUnit();
      var context = this.CalculatorContext;
      if (context != null) {
        var name = '(' + elapsed.ToString() + ')';
        var futureToken = new TokenExpression(name, (double)elapsed);
        var currentGP = context.GetCurrentExpression();
        var currentExpression = currentGP.Value;
        currentExpression.InsertTokenAtCursorPosition(futureToken);
        currentGP.Notify();
      }
    }

    /// <summary>
    /// Both dates start at today's midnight, with Days as the unit.
    /// </summary>
    public DaysBetweenDatesContext(ICurrentExpressionContext calculatorContext) {
      this.CalculatorContext = calculatorContext;
      var startOfDay = GetStartOfCurrentDay();
      this.FromDate = startOfDay;
      this.ToDate = startOfDay;
      this.CalculationType = DateCalculation.DateCalculationType.Days;
    }

    /// <summary>
    /// Only the standalone screen gets an ad bar; when linked to a calculator, no bar is used.
    /// </summary>
    public override BarPositioningStrategy GetAdPositioningStrategy() {
      if (this.CalculatorContext == null) {
        return BarPositioningStrategies.OppositeTabBarMobileOnly();
      } else {
        return BarPositioningStrategies.NoBar;
      }
    }
  }
}
