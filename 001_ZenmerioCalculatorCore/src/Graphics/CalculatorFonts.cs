/*
 * Supplies the calculator's fonts, each as a proportion handed to CommonFonts with an optional
 * scale that defaults to NaN. Alongside them it computes a percentage for the HTML body font and a
 * numeric graph label font size.
 */
using Zenmerio.Common;
using System.Linq;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// These fonts must always use the scale factor you pass in, so always call MutateFont with what you get from Get(Optional)FontScale. Callers might need to know that fonts are already scaled.
    /// </summary>
    static internal class CalculatorFonts
    {
        /// <summary>
        /// Multiplies the font scale into the HTML body percentage, so a scale of 1.0 gives 130.
        /// </summary>
        const float calculatorExtraScale = 130f;

        public static int GetCalculatorHtmlBodyFontPercentage()
        {
            //when the font size is one step up on the font size scale,
            //there is not enough horizontal space in the equation result to display an entire line.
            //so, we are passing in the font scale size as the previous size.  If the FontSizeMode is 0, then it makes no difference.
            int scaleSetting = GlobalCalculatorSettings.G.FontSizeMode;
            if (scaleSetting > 0)
            {
                // Settings above zero drop by two steps, floored at zero: setting 3 becomes 1,
                // settings 1 and 2 become 0, and 0 stays 0.
                scaleSetting = System.Math.Max(scaleSetting - 2, 0);
            }
            // The cast truncates, so a scale of 1.15 gives about 149.5 and returns 149.
            return (int)(CommonFonts.FontScaleForSetting(scaleSetting) * calculatorExtraScale);
        }

        /// <summary>
        /// NaN is the default for every scale parameter in this class; it is passed on to
        /// CommonFonts, which decides what an unset scale means.
        /// </summary>
        public static MutableCoreFont SmallishEditableExpressionFont(float scale = float.NaN)
        {
            return CommonFonts.TextFont(scale);
        }

        public static MutableCoreFont EquationElementContentFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.4f, scale, bold: true);
        }

        public static MutableCoreFont EquationListItemFont(float scale = float.NaN)
        {
            // One of five fonts here built with ProportionalFont instead of
            // AdjustedProportionalFont; keep that factory if the size is tuned.
            return CommonFonts.ProportionalFont(1.5f, scale: scale, bold: true);
        }



        /// <summary>
        /// Shared by DefaultGraphLabelFont and DefaultGraphLabelFontSize, so the font object and
        /// the numeric size use the same proportion.
        /// </summary>
        public const float GraphLabelFontSizeProportion = 1.15f;
        /// <summary>
        /// for graphs and graph labels
        /// </summary>
        public static MutableCoreFont DefaultGraphLabelFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(GraphLabelFontSizeProportion, scale, bold: true);
        }

        /// <summary>
        /// The operating system's BaseFontSize times 1.15, rounded by MultiplyAndRound; no user
        /// scale is applied here.
        /// </summary>
        static float DefaultGraphLabelFontSize
        {
            get
            {
                return WJOperatingSystem.Current.BaseFontSize().MultiplyAndRound(GraphLabelFontSizeProportion);
            }
        }

        /// <summary>
        /// Rounding happens twice, once for the proportion and once for the scale, so the result
        /// can differ slightly from base × 1.15 × scale rounded a single time.
        /// </summary>
        public static float GraphLabelFontSize(float scale = float.NaN)
        {
            // ResolveFontScale rewrites scale in place, which is why it is passed by ref;
            // MultiplyAndRound then uses the resolved value.
            CommonFonts.ResolveFontScale(ref scale);
            return DefaultGraphLabelFontSize.MultiplyAndRound(scale);
        }


        /// <summary>
        /// A proportion below 1, so hashmark labels come out smaller than the other proportional
        /// fonts here.
        /// </summary>
        public static MutableCoreFont DefaultHashmarkLabelFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(0.95F, scale, bold: true);
        }

        public static MutableCoreFont GraphOptionsButtonFont(float scale = float.NaN)
        {
            return CommonFonts.ProportionalFont(1.3f, scale);
        }

                public static MutableCoreFont PolynomialSolverSelectionListItemFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.3f, scale, bold: true);
        }

        public static MutableCoreFont PolynomialSolverFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.4f, scale, bold: true);
        }


        public static MutableCoreFont UnitConverterQuantityFont(float scale = float.NaN)
        {
            // The only italic font in this class.
            return CommonFonts.AdjustedProportionalFont(1.3f, scale, italic: true);
        }

        public static MutableCoreFont UnitConverterUnitFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.2f, scale);
        }

        public static MutableCoreFont SolvedTriangleLabelFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.2f, scale, bold: true);
        }

        /// <summary>
        /// Same proportion and style as SolvedTriangleLabelFont and DaysBetweenDatesContentFont;
        /// changing one of them does not change the others.
        /// </summary>
        public static MutableCoreFont TriangleSolverAreaFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.2f, scale, bold: true);
        }

        public static MutableCoreFont TriangleSolverFieldContentFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.26f, scale, bold: true);
        }


        public static MutableCoreFont TriangleSolverInstructionsFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.4f, scale, bold: true);
        }



        public static MutableCoreFont DaysBetweenDatesContentFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.2f, scale, bold: true);
        }

        public static MutableCoreFont DaysBetweenDatesOKCancelFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.4f, scale, bold: true);
        }


        /// <summary>
        /// Not bold, unlike most fonts here; KeyboardButtonElements reaches it through a getter, so
        /// it is fetched again each time a button's text asks for its font.
        /// </summary>
        public static MutableCoreFont DefaultKeyboardButtonFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.4f, scale);
        }

        /// <summary>
        /// used for top level calculator choice list - below arrow on left-hand side, etc.
        /// </summary>
        public static MutableCoreFont MenuButtonFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.25f, scale, bold: true);
        }


        /// <summary>
        /// Proportion 1 means the base size with no enlargement.
        /// </summary>
        public static MutableCoreFont BarButtonContentFont(float scale = float.NaN)
        {
            return CommonFonts.ProportionalFont(1, scale, bold: true);
        }


        public static MutableCoreFont GameHistoryTitleFont(float scale = float.NaN)
        {
            return CommonFonts.ProportionalFont(1.2f, scale, bold: true);
        }

        public static MutableCoreFont GameHistoryRowFont(float scale = float.NaN)
        {
            return CommonFonts.ProportionalFont(1.4f, scale, bold: true);
        }


        public static MutableCoreFont InputOutputPairFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.26f, scale, bold: true);
        }


        public static MutableCoreFont ProgrammingOverlayElementFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.5f, scale, bold: true);
        }



        /// <summary>
        /// The largest proportion in this class.
        /// </summary>
        public static MutableCoreFont StatPlotTitleFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(2.0f, scale: scale, bold: true);
        }

        public static MutableCoreFont StatPlotContentFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.2f, scale: scale, bold: true);
        }

        public static MutableCoreFont HistogramLabelFont(float scale = float.NaN)
        {
            return CommonFonts.AdjustedProportionalFont(1.3f, scale: scale, bold: true);
        }
    }



}
