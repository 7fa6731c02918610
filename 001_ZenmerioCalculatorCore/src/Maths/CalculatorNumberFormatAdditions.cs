/*
 * Extension methods that turn doubles, SigFigDouble values and Complex values into display
 * strings. The plain double overload wraps the number in a token with Wrappers.Double and lets
 * that token format itself with the given settings. The three WithCurrentSettings methods first
 * ask the window model for its current DecimalDisplayOptions. They then pass the value and those
 * options to a DisplayString overload, so the output follows whatever the window model holds at
 * call time.
 */
using System;
using System.Numerics;

using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Maths
{
  static class CalculatorNumberFormatAdditions
  {
    public static string DisplayString(this double value, NumberDisplaySettings settings)
    {
      var tokenForValue = Wrappers.Double(value);
      return tokenForValue.DisplayStringWithSettings(settings);
    }
    public static string DisplayStringWithCurrentSettings(this SigFigDouble value, IGetWindowModel window)
    {
      DecimalDisplayOptions options = window.GetDecimalDisplayOptionsViaWM();
      return value.DisplayString(options);
    }
    public static string DisplayStringWithCurrentSettings(this double value, IGetWindowModel window)
    {
      DecimalDisplayOptions options = window.GetDecimalDisplayOptionsViaWM();
      return value.DisplayString(options);
    }
    public static string DecimalDisplayStringWithCurrentSettings(this Complex value, IGetWindowModel window)
    {
      DecimalDisplayOptions options = window.GetDecimalDisplayOptionsViaWM();
      return value.DisplayString(options);
    }
  }
}
