/*
 * Builds fonts as a ratio times a user font scale times the platform base font size. An unset
 * scale (NaN) is read from the app settings, and some fonts are not allowed to shrink below scale
 * 1. The named font methods differ only in the ratio and flags they pass. The adjusted variants
 * also enlarge fonts on screens wider than 6 inches diagonally when the platform asks for it.
 * FontThatFitsHeight searches for the largest point size whose measured sample height fits a given
 * line height.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
	public static class CommonFonts
	{
		/// <summary>
		/// Each step of the setting multiplies the scale by 1.1. Setting 0 gives 1, setting 2 gives
		/// 1.21, and setting -1 gives about 0.909.
		/// </summary>
		public static float FontScaleForSetting (float setValue)
		{
			return (float)Math.Pow(1.1, setValue);
		}
		
		/// <summary>
		/// NaN means the app's configured scale is used. When canShrink is false, any scale below 1
		/// is raised to 1, so 0.8 becomes 1 while 1.2 is kept.
		/// </summary>
		public static void ResolveFontScale (ref float inputScale, bool canShrink = true)
		{
			if (float.IsNaN(inputScale)) {
				CommonSettings settings = AppType.Current.GetSettings();
				inputScale = settings.GetFontScale();
			}
			if (inputScale < 1 && !canShrink) {
				inputScale = 1;
			}
		}
		
		public static MutableCoreFont Menu(bool bold=false, float scale=float.NaN)
		{
			return ProportionalFont (1.3f, scale, bold: bold);
		}

		public static MutableCoreFont ProportionalFont (
		    float sizeRatio, float scale=float.NaN, 
			bool canShrink = true, bool bold=false, bool italic=false )
		{
			ResolveFontScale (ref scale, canShrink);
			var baseFontSize = AppEnvironment.OperatingSystem.BaseFontSize ();
			// For example, ratio 1.3, scale 1.1 and base size 14 give 1.3 * 1.1 * 14 = 20.02,
			// which rounds to 20 points.
			var size = (float)Math.Round (sizeRatio * scale * baseFontSize);
			var core = new MutableCoreFont (size, bold, italic);
			return core;
		}
		public static MutableCoreFont AdjustedProportionalFont (
			float sizeRatio,
			float scale = float.NaN,
			bool canShrink = true,
			bool bold = false,
			bool italic = false
		)
		{
			var result = ProportionalFont (sizeRatio, scale, canShrink, bold, italic);
			if (WJOperatingSystem.Current.ShouldAdjustFontsForScreenSize ())
			{
				var diagonal = Screen.MainScreen.InchesDiagonal;
				float controlSize = 6;
				// The enlargement is proportional to the diagonal over 6 inches. A 12 inch
				// diagonal gives a factor of 2, so 20 points becomes 40.
				if (diagonal > controlSize) {
					// A much larger screen presumably goes with a variation in distance from the user screen,
					// so increase font size accordingly.
					var factor = diagonal / controlSize;
					float roundedFactor = FloatAdditions.RoundToFloat(result.GetPointSize() * factor);
					result.SetPointSize(roundedFactor);	
				}
			}
			return result;
		}

		/// <summary>
		/// Measures a fixed two-letter sample at 1000 points to estimate the size whose height
		/// matches singleLineHeight. The estimate is capped at the larger of the font's own size
		/// and expandToSize. The loops below change result and then re-measure attrString, so they
		/// rely on the string following the font's later size changes.
		/// </summary>
		public static MutableCoreFont FontThatFitsHeight (this CommonFont font, float singleLineHeight, float expandToSize)
		{
			var sizing = WJOperatingSystem.TS;
			var origSize = font.GetPointSize ();
			var minimumSize = FloatAdditions.Max(origSize, expandToSize);
			var result = new MutableCoreFont (font);
			float fontSize = 1000;
			result.SetPointSize (fontSize);
			var attrString = AttributedStrings.CreateOrUpdate ("Xq", result, Color.Black);
			var height = sizing.BoundingHeight (attrString);
			var proportion = singleLineHeight / height;
			var fontSizeEstimateUnrounded = fontSize * proportion;
			// The estimate is truncated. If the sample is 250 high at 1000 points and the line is
			// 30, the estimate is 1000 * 30 / 250 = 120, and the smaller of that and the cap is
			// used.
			var fontSizeEstimate = (int)fontSizeEstimateUnrounded;
			if (fontSizeEstimate < minimumSize) {
				result.SetPointSize(fontSizeEstimate);
			} else {
				result.SetPointSize(minimumSize);
			}
			bool hasIncremented = false;
			// Grows the font one point at a time while it is below the cap and still shorter than
			// the line. One point is taken back whenever the loop grew the font at all.
			while (result.GetPointSize () < minimumSize && sizing.BoundingHeight (attrString) < singleLineHeight) {
				result.SetPointSize (result.GetPointSize () + 1);
				hasIncremented = true;
			}
			if (hasIncremented) {
				result.SetPointSize (result.GetPointSize () - 1);
			}
			// Finally shrinks the font one point at a time until the measured height no longer
			// exceeds the line height. The result can therefore end up below both the estimate and
			// expandToSize.
			while (sizing.BoundingHeight (attrString) > singleLineHeight) {
				result.SetPointSize (result.GetPointSize () - 1);
			};

			return result;
		}
		public static MutableCoreFont UnknownFont(float scale=float.NaN)
		{
			return ProportionalFont (1.0f, scale);
		}
		public static MutableCoreFont MinimumLegibleFont(float scale=float.NaN)
		{
			return ProportionalFont (0.6f, scale);
		}
		public static MutableCoreFont SettingsSectionTitleFont(float scale=float.NaN)
		{
			// This font and the title bar and hint fonts pass canShrink false, so a user scale
			// below 1 never makes them smaller than their base ratio.
			return ProportionalFont (1.4f, scale, canShrink: false, bold: true);
		}
		public static MutableCoreFont TitleBarButtonFont(float scale=float.NaN)
		{
			return ProportionalFont (1.2f, scale, canShrink: false);
		}
		public static MutableCoreFont TitleBarTitleFont(float scale = float.NaN)
		{
			return ProportionalFont(1.9f, scale, canShrink: false);
		}
		public static MutableCoreFont TextGridFont(float scale=float.NaN)
		{
			return AdjustedProportionalFont (1.2f, scale);
		}
		public static MutableCoreFont CurrentExpressionFont(float scale=float.NaN)
		{
			return AdjustedProportionalFont (1.4f, scale);
		}
		public static MutableCoreFont TextFont(float scale = float.NaN)
		{
		    return ProportionalFont(TextFontProportion(), scale);
		}

		public static MutableCoreFont HintFont(float scale = float.NaN)
		{
		    return ProportionalFont(HintFontSizeProportion(), scale, canShrink: false);
		}

		public static MutableCoreFont TextScreenFont(float scale=float.NaN)
		{
			return AdjustedProportionalFont (1.4f, scale);
		}
		public static MutableCoreFont TextInputElementFont(float scale=float.NaN)
		{
			return ProportionalFont (1.3f, scale);
		}
		public static MutableCoreFont TextElementWithButtonsTextFont(float scale = float.NaN)
		{
			return ProportionalFont(1.8f, scale);
		}
		public static MutableCoreFont TextElementWithButtonsButtonFont(float scale = float.NaN)
		{
			return AdjustedProportionalFont(1.7f, scale);
		}

	    public static float TextFontProportion()
	    {
	        return 1.26f;
	    }
	    public static float HintFontSizeProportion()
	    {
	        return 0.84f;
	    }
	}
}
