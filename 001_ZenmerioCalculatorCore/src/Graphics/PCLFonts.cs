/*
 * Makes fonts whose point size is a ratio of the platform's base font size, rounded to a whole
 * number. An adjusted variant scales the size further on screens with a diagonal over six inches.
 * A helper searches for the point size whose "Xq" line height best matches a target. Each named
 * preset getter builds a new PCLFont on every access by calling one of these two makers with a
 * fixed ratio.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics
{
	public static class PCLFonts
	{
		/// <summary>
		/// For example, with a base size of 12 and a ratio of 1.4, 16.8 rounds to 17. Math.Round
		/// rounds exact halves to the even neighbour.
		/// </summary>
		public static PCLFont ProportionalFont(float sizeRatio, bool bold = false, bool italic = false)
		{
			float ptSize = WJOperatingSystem.Current.BaseFontSize();
			float ptSizeWithoutScreenSizeConsideration = sizeRatio * ptSize;
			float rounded = (float)Math.Round(ptSizeWithoutScreenSizeConsideration);
			PCLFont returnValue = new PCLFont(rounded, bold, italic);
			return returnValue;
		}
		
		/// <summary>
		/// Screens of six inches or less keep the plain size. For example, a 17 pt font on a 10
		/// inch screen is multiplied by 10/6 and becomes about 28 pt after RoundToFloat.
		/// </summary>
		public static PCLFont AdjustedProportionalFont(float sizeRatio, bool bold = false, bool italic = false)
		{
			PCLFont returnValue = ProportionalFont(sizeRatio, bold, italic);
			
			var screen = Screen.MainScreen;
			float inchesDiagonal = screen.InchesDiagonal;
			
			float desiredDiagonal = 6f;
			bool shouldWork = inchesDiagonal > desiredDiagonal;
			if (shouldWork)
			{
				float multiplier = inchesDiagonal / desiredDiagonal;
				var newPointSize = (returnValue.PointSize * multiplier).RoundToFloat();
				returnValue.PointSize = newPointSize;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Works on a new PCLFont built from font and returns it. The loops change
		/// targetFont.PointSize and rely on targetAttrString measuring that same font object.
		/// </summary>
		public static PCLFont FontThatFitsHeight(this PCLFont font, float singleLineHeight) 
		{
			var sizing = WJOperatingSystem.TS;
			
			var targetFont = new PCLFont(font);

			// Measures at 100 pt and scales linearly. If "Xq" is 120 high at 100 pt and the target
			// is 30, the ratio is 0.25 and the start is 25 pt, with the int cast dropping any
			// fraction.
			float TrialPointSize = 100;
			targetFont.PointSize = TrialPointSize;
			var targetAttrString = new AttributedString( "Xq", targetFont, System.Drawing.Color.Black, null );
			float trialHeight = sizing.BoundingHeight( targetAttrString );
			float ratio = singleLineHeight / trialHeight;
			float preferredPointSize = (int)(TrialPointSize * ratio);
			targetFont.PointSize = preferredPointSize;

			bool increased = false;
			// After growing, the loop stops at the first size that reaches the target. The step
			// back leaves the largest tried size whose height is below it.
			while( sizing.BoundingHeight( targetAttrString ) < singleLineHeight ) {
				targetFont.PointSize += 1;
				increased = true;
			}
			if( increased ) {
				//"Automagically pick a point size that stuff fits exactly within":
				targetFont.PointSize -= 1;
			} else while( sizing.BoundingHeight( targetAttrString ) > singleLineHeight ) {
				targetFont.PointSize -= 1;
			}

			return targetFont;
		}

		#region Font Presets

		/// <summary>
		/// Adjusted presets like this one grow on large screens. Plain ProportionalFont presets
		/// keep the same size on any screen.
		/// </summary>
		public static PCLFont CurrentExpressionFont
		{
			get
			{
				var font = PCLFonts.AdjustedProportionalFont(1.4f);
				return font;
			}
		}
		
		public static PCLFont SmallishEditableExpressionFont
		{
			get
			{
				PCLFont returnValue = PCLFonts.ProportionalFont(1.26f);
				return returnValue;
			}
		}
		
		public static PCLFont EquationElementContentFont
		{
			get
			{
				PCLFont equationElementContentFont = PCLFonts.ProportionalFont(1.36f);
				return equationElementContentFont;
			}
		}
		
		/// <summary>
		/// Shared with DefaultFunctionsSettingsFont, so changing this ratio changes that font too.
		/// </summary>
		public static float FunctionsSettingsFontProportion
		{
			get
			{
				float returnValue = 1.26f;
				return returnValue;
			}
		}
		
		/// <summary>
		/// Used by DefaultHintFont, which is smaller than the base size because the ratio is below
		/// 1.
		/// </summary>
		public static float HintFontSizeProportion
		{
			get
			{
				float returnValue = 0.84f;
				return returnValue;
			}
		}
		
		public static PCLFont DefaultFunctionsSettingsFont
		{
			get
			{
				float sizeRatio = FunctionsSettingsFontProportion;
				var font = PCLFonts.ProportionalFont(sizeRatio);
				return font;
			}
		}
		
		public static PCLFont DefaultHintFont
		{
			get
			{
				float sizeRatio = HintFontSizeProportion;
				PCLFont font = ProportionalFont(sizeRatio);
				return font;
			}
		}
		
		public static PCLFont SettingsSectionTitleFont
		{
			get
			{
				PCLFont returnValue = ProportionalFont(1.4f, bold: true);
				return returnValue;
			}
		}

		public static PCLFont EquationListItemFont
		{
			get
			{
				PCLFont font = ProportionalFont(1.5f);
				return font;
			}
		}

		public static PCLFont DefaultGraphLabelFont
		{
			get
			{
				PCLFont result = PCLFonts.AdjustedProportionalFont(1.15f);
				return result;
			}
		}
		
		public static PCLFont DefaultHashmarkLabelFont
		{
			get
			{
				PCLFont result = PCLFonts.AdjustedProportionalFont(0.95f);
				return result;
			}
		}
		
		public static PCLFont GraphOptionsButtonFont
		{
			get
			{
				var returnValue = PCLFonts.ProportionalFont(1.3f);
				return returnValue;
			}
		}
		
		public static PCLFont PolynomialSolverSelectionListItemFont
		{
			get
			{
				PCLFont font = PCLFonts.AdjustedProportionalFont(1.3f);
				return font;
			}
		}

		public static PCLFont PolynomialSolverFont
		{
			get
			{
				PCLFont returnValue = PCLFonts.AdjustedProportionalFont(1.4f);
				return returnValue;
			}
		}
		
		public static PCLFont UnitConverterQuantityFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.3f, bold: true);
				return returnValue;
			}
		}
		
		public static PCLFont UnitConverterUnitFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.2f);
				return returnValue;
			}
		}

		public static PCLFont SolvedTriangleLabelFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.2f);
				return returnValue;
			}
		}
		
		public static PCLFont TriangleSolverAreaFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.2f);
				return returnValue;
			}
		}
		
		public static PCLFont TriangleSolverFieldContentFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.26f);
				return returnValue;
			}
		}

		public static PCLFont TriangleSolverInstructionsFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.4f);
				return returnValue;
			}
		}
		
		public static PCLFont DaysBetweenDatesContentFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.2f);
				return returnValue;
			}
		}
		
		public static PCLFont DaysBetweenDatesOKCancelFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.4f);
				return returnValue;
			}
		}
		
		public static PCLFont TitleBarButtonFont
		{
			get
			{
				PCLFont returnValue = ProportionalFont(1.2f);
				return returnValue;
			}
		}
		
		public static PCLFont TitleBarTitleFont
		{
			get {
				PCLFont returnValue = ProportionalFont(1.9f);
				return returnValue;
			}
		}

		public static PCLFont DefaultKeyboardButtonFont
		{
			get
			{
				var returnValue = PCLFonts.AdjustedProportionalFont(1.4f);
				return returnValue;
			}
		}

		public static PCLFont AlertButtonFont
		{
			get
			{
				PCLFont font = PCLFonts.AdjustedProportionalFont(1.25f);
				return font;
			}
		}

		public static PCLFont BarButtonContentFont
		{
			get
			{
				PCLFont returnValue = ProportionalFont(1);
				return returnValue;
			}
		}
		
		public static PCLFont GameHistoryTitleFont
		{
			get
			{
				PCLFont returnValue = ProportionalFont(1.2f);
				return returnValue;
			}
		}
		
		public static PCLFont GameHistoryRowFont
		{
			get
			{
				PCLFont returnValue = ProportionalFont(1.4f);
				return returnValue;
			}
		}
		
		public static PCLFont InputOutputPairFont
		{
			get
			{
				var returnValue = PCLFonts.ProportionalFont(1.26f);
				return returnValue;
			}
		}
		
		public static PCLFont TextScreenFont
		{
			get
			{
				PCLFont returnValue = PCLFonts.AdjustedProportionalFont(1.4f);
				return returnValue;
			}
		}
		
		public static PCLFont TextInputElementFont
		{
			get
			{
				var returnValue = PCLFonts.ProportionalFont(1.0f);
				return returnValue;
			}
		}
		
		/// <summary>
		/// At 0.6 of the base size, this is the smallest ratio among these presets.
		/// </summary>
		public static PCLFont MinimumLegibleFont
		{
			get
			{
				PCLFont returnValue = PCLFonts.ProportionalFont(0.6f);
				return returnValue;
			}
		}

		public static PCLFont ProgrammingOverlayElementFont
		{
			get
			{
				PCLFont returnValue = PCLFonts.AdjustedProportionalFont(1.5f);
				return returnValue;
			}
		}

		public static PCLFont TextElementWithButtonsTextFont
		{
			get
			{
				PCLFont returnValue = PCLFonts.ProportionalFont(1.8f);
				return returnValue;
			}
		}
		
		public static PCLFont TextElementWithButtonsButtonFont
		{
			get
			{
				PCLFont returnValue = PCLFonts.AdjustedProportionalFont(1.7f);
				return returnValue;
			}
		}

		public static PCLFont StatPlotTitleFont
		{
			get
			{
				var returnValue = AdjustedProportionalFont(2.0f);
				return returnValue;
			}

		}

		public static PCLFont StatPlotContentFont
		{
			get
			{
				var returnValue = AdjustedProportionalFont(1.2f);
				return returnValue;
			}
		}

		public static PCLFont HistogramLabelFont
		{
			get
			{
				PCLFont returnValue = AdjustedProportionalFont(1.3f);
				return returnValue;
			}
		}

		public static PCLFont TextGridFont
		{
			get
			{
				return ProportionalFont(1.2f);
			}
		}

		public static PCLFont UnknownFont
		{
			get
			{
				var returnValue = ProportionalFont(1);
				return returnValue;
			}
		}

		#endregion Font Presets

	}
}
