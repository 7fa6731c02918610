/*
 * Describes the days-between-dates calculator app by overriding CalculatorFamilyAppType members to
 * return constant values: its enum member, tab context, display name, ads setting and version
 * name.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Tabs;
using Zenmerio.Common;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core
{
  internal class DaysBetweenDatesAppType : CalculatorFamilyAppType
  {
    public DaysBetweenDatesAppType()
    {
    }

    public override CalculatorFamilyAppEnum GetWhichCalculatorFamilyApp()
    {
      return CalculatorFamilyAppEnum.DaysBetweenDates;
    }

    public override TabContext CreateTabContext(List<string> unitTestLines)
    {
      // unitTestLines is not read here, so the result is TabContexts.DaysBetweenDates whatever
      // list is passed, including null.
      return TabContexts.DaysBetweenDates;
    }

    public override string GetCapitalizedAppName()
    {
      return "Days between Dates";
    }

    public override FuzzyBool HasAds()
    {
      return FuzzyBool.True;
    }

    public override string GetVersionName()
    {
      return "foo";
    }
  }
}
