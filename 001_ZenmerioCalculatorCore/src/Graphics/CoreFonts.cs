/*
 * Supplies the fonts used across calculator screens as thin wrappers over CommonFonts. Each
 * wrapper fixes a size factor and usually passes through an optional scale that defaults to NaN.
 * Some add extra flag arguments or use the plain text font instead. It also turns the global font
 * size setting into a percentage for HTML body text.
 */
using System;
using System.Linq;

using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal static class CoreFonts
  {
    /// <summary>
    /// Maps the font size mode to a scale from CommonFonts and multiplies it by 130 to get a whole
    /// percentage for HTML text.
    /// </summary>
    public static int GetCalculatorHtmlBodyFontPercentage()
    {
      var min = GlobalCalculatorSettings.G.FontSizeMode;
      // Any positive mode is lowered by two and clamped at zero, so modes 1 and 2 both use setting
      // 0 and mode 3 uses setting 1. Zero and negative modes pass through unchanged.
      if (min > 0)
        min = Math.Max(min - 2, 0);
      var a = CommonFonts.FontScaleForSetting(min);
      var b = a * 130f;//We need to adjust the mode 1 slider a lot because these are html-sized fonts
      // The cast truncates toward zero: a scale of 1.0 gives 130, and 1.05 gives about 136.5,
      // which is reported as 136.
      var pct = (int)b;
      return pct;
    }

    /// <summary>
    /// Uses the plain text font rather than a proportional one, and forwards the scale unchanged.
    /// </summary>
    public static MutableCoreFont SmallishEditableExpressionFont(float scale = float.NaN)
    {
      var font = CommonFonts.TextFont(scale);
      return font;
    }
    /// <summary>
    /// Equation element content uses factor 1.36, a little below the 1.5 used for equation list
    /// items.
    /// </summary>
    public static MutableCoreFont EquationElementContentFont(float scale = float.NaN)
    {
      var font = CommonFonts.ProportionalFont(1.36f, scale);
      return font;
    }
    public static MutableCoreFont EquationListItemFont(float scale = float.NaN)
    {
      var font = CommonFonts.ProportionalFont(1.5f, scale);
      return font;
    }

    /// <summary>
    /// Graph labels use factor 1.15, and hashmark labels just below use a smaller 0.95.
    /// </summary>
    public static MutableCoreFont DefaultGraphLabelFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.15f, scale); }

    public static MutableCoreFont DefaultHashmarkLabelFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(.95f, scale); }

    /// <summary>
    /// Passes false as a third argument to the unadjusted proportional font, as the keyboard button
    /// and unit converter fonts do on the adjusted variant.
    /// </summary>
    public static MutableCoreFont GraphOptionsButtonFont(float scale = float.NaN) { return CommonFonts.ProportionalFont(1.3f, scale, false); }


    public static MutableCoreFont PolynomialSolverSelectionListItemFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.3f, scale); }
    public static MutableCoreFont PolynomialSolverFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.4f, scale); }

    /// <summary>
    /// This is the only font here that passes a fourth argument, true, together with false for the
    /// third.
    /// </summary>
    public static MutableCoreFont UnitConverterQuantityFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.3f, scale, false, true); }
    public static MutableCoreFont UnitConverterUnitFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.2f, scale, false); }

    public static MutableCoreFont SolvedTriangleLabelFont(float scale = float.NaN){ return CommonFonts.AdjustedProportionalFont(1.2f, scale); }
    public static MutableCoreFont TriangleSolverAreaFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.2f, scale); }
    public static MutableCoreFont TriangleSolverFieldContentFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.26f, scale); }
    public static MutableCoreFont TriangleSolverInstructionsFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.4f, scale); }

    public static MutableCoreFont DaysBetweenDatesContentFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.2f); }
    public static MutableCoreFont DaysBetweenDatesOKCancelFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.4f, scale); }

    /// <summary>
    /// Keyboard buttons share the 1.4 factor with the polynomial solver and triangle instructions,
    /// but add the false flag.
    /// </summary>
    public static MutableCoreFont DefaultKeyboardButtonFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.4f, scale, false); }
    public static MutableCoreFont AlertButtonFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.25f); }

    /// <summary>
    /// A factor of 1 gives the base proportional size, scaled only by the passed scale.
    /// </summary>
    public static MutableCoreFont BarButtonContentFont(float scale = float.NaN){ return CommonFonts.ProportionalFont(1f, scale); }

    public static MutableCoreFont GameHistoryTitleFont(float scale = float.NaN) { return CommonFonts.ProportionalFont(1.2f, scale); }
    public static MutableCoreFont GameHistoryRowFont(float scale = float.NaN) { return CommonFonts.ProportionalFont(1.4f, scale); }

    public static MutableCoreFont InputOutputPairFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.26f, scale); }

    /// <summary>
    /// Programming overlay elements use 1.5, the largest factor except the stat plot title's 2.
    /// </summary>
    public static MutableCoreFont ProgrammingOverlayElementFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.5f, scale); }

    public static MutableCoreFont StatPlotTitleFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(2f); }

    public static MutableCoreFont StatPlotContentFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.2f, scale); }
    
    /// <summary>
    /// Histogram labels use factor 1.3, matching the polynomial selection list and unit quantity
    /// fonts.
    /// </summary>
    public static MutableCoreFont HistogramLabelFont(float scale = float.NaN) { return CommonFonts.AdjustedProportionalFont(1.3f, scale); }
  }


}
