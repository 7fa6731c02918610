/*
 * Adds a one-time help tip to the calculator history at startup. CheckStartupForTipCell asks
 * ShouldAddStartupTipCell, which weighs a static timestamp, the first-launch-of-update setting,
 * the platform tip text and the existing entries. It then appends the text as a string entry.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using System;
using System.Linq;

namespace Zenmerio.Calculator.Core.Contexts {
  internal static class TipHistoryEntries {
    public static DateTime LastTipCellDateTime = DateTime.MinValue;
    /// <summary>
    /// False until LastTipCellDateTime has been set; after that, true only once its
    /// MillisecondsBeforeNow value exceeds 3000.
    /// </summary>
    public static bool HaveAddedStartupTipCell() {
      var time = LastTipCellDateTime;
      var data = false;
      if (time > DateTime.MinValue) {
        data = time.MillisecondsBeforeNow() > 3000;
      }
      return data;
    }
    public const string BlabAd = null;

    /// <summary>
    /// Each call that finds no tip added stamps the current time, even when no tip follows. The tip
    /// is refused if any history entry's display string already contains the text, so an identical
    /// tip is not added twice.
    /// </summary>
    public static bool ShouldAddStartupTipCell(CalculatorHistoryGenericPropertyStore target, IGetWindowModel window) {
      var data = false;
      var hasCell = HaveAddedStartupTipCell();
      if (!hasCell) {
        var isFirst = GlobalCalculatorSettings.G.IsFirstLaunchOfUpdate();
        LastTipCellDateTime = DateTime.Now;
        if (isFirst.IsTrue()) {
          var newText = GetStartupTipCellText(window);
          if (!string.IsNullOrWhiteSpace(newText)) {
            data = true;
            foreach (var entry in target.Value) {
              var displayString = entry.Expression.GetDisplayString();
              if (displayString.Contains(newText)) {
                data = false;
                break;
              }
            }
          }

        }
      }
      return data;
    }
    /// <summary>
    /// Gives text only on the first launch of the app. Mac gets one text, and Windows gets one only
    /// with an external keyboard attached. Other platforms get one depending on settings, and every
    /// other case returns null.
    /// </summary>
    public static string GetStartupTipCellText(IGetWindowModel window) {
      if (GlobalCalculatorSettings.G.IsFirstLaunchOfApp().IsTrue()) {
        if (WJOperatingSystem.Current.IsMac()) {
          return "A lot of functionality is in the menus at the top left of the screen, e.g. command-number to switch tabs and command-? for help. Also, you can type most math.";
        } else if (WJOperatingSystem.Current.IsMSWindows()) {
          if (WJOperatingSystem.Current.ExternalKeyboardIsAttached().IsTrue()) {
            return "You can type most math. Control-? for help about current screen.\nA lot of things have right click menus.";
          }
        } else {
          // On other platforms the tip shows when settings are default or in degrees (these
          // settings have no help mode and no number base).
          var settings = window.GetSettingsViaWM();
          {
            var tryMessage = "Right-click operator adds multiplication.\nTap :)=( or Hold entry to view Help.";
            if (settings.HasDefaultState(true)) {
              return tryMessage;
            }
            if (settings.AngleMode == AngleMode.Degrees) {
              return tryMessage;
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// The text is fetched again here rather than passed on from the check, and it is added only if
    /// non-blank.
    /// </summary>
    public static void CheckStartupForTipCell(CalculatorHistoryGenericPropertyStore target, IGetWindowModel window) {
      if (ShouldAddStartupTipCell(target, window)) {
        var newText = GetStartupTipCellText(window);
        if (!string.IsNullOrWhiteSpace(newText)) {
          var cell = CalculatorHistoryEntries.StringEntry(newText);
          target.Add(cell);
        }
      }
    }
  }
}
