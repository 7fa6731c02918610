/*
 * Holds the proportions that drive KeyboardGeometry and parses them from line-based text.
 * FromString reads the text line by line, skips empty lines and lines starting with "#", matches
 * keywords case-insensitively and fills a config that starts from the constructor's defaults;
 * lines it does not recognise are ignored. FromPath first reads the text from a resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Resources;

namespace Zenmerio.Calculator.Core.Keyboard
{
    public class KeyboardGeometryConfig
	{
        /// <summary>
        /// Pairs of gap index and fraction of screen width that override single gaps in
        /// KeyboardGeometry; index 0 is the left margin.
        /// </summary>
        public List<Tuple<int, float>> ColumnSpacings;

        public List<Tuple<int, float>> RowSpacings;

        /// <summary>
        /// Fractions of screen width for left and right and of screen height for top and bottom;
        /// 0.01 on every side by default.
        /// </summary>
        public ThicknessF MarginProportions;
        
        public float HorizontalKeyMarginProportion { get; set; }
		public float VerticalKeyMarginProportion { get; set; }

		/// <summary>
		/// Suggested, not necessarily respected.
		/// </summary>
		public float MinSuggestedWidthToHeightRatio { get; set; }

		public KeyboardGeometryConfig()
		{
			ColumnSpacings = new List<Tuple<int, float>>();
			RowSpacings = new List<Tuple<int, float>>();
            var margin = 0.01f;
			MarginProportions = new ThicknessF(margin, margin, margin, margin);
			HorizontalKeyMarginProportion  = 0;
			VerticalKeyMarginProportion = 0;
			MinSuggestedWidthToHeightRatio = 1;
		}
	}

    internal static class KeyboardGeometryConfigStatics
	{
		/// <summary>
		/// Expects "index:fraction", so "3:0.05" gives (3, 0.05); text without a colon throws
		/// InvalidOperationException.
		/// </summary>
		private static Tuple<int, float> ReadSpacingFromString(string fromString)
		{
			var indexOfColon = fromString.IndexOf(":");
			if(indexOfColon != -1)
			{
				var beforeColon = fromString.Substring(0, indexOfColon);
				var afterColon = fromString.Substring(indexOfColon + 1);
				var spacingIndex = IntAdditions.TryParse(beforeColon, int.MinValue);
				var spacing = FloatAdditions.TryParse(afterColon);
				return Tuple.Create<int, float>(spacingIndex, spacing);
			}
            else
            {
                throw new InvalidOperationException();
            }
		}

		public static KeyboardGeometryConfig FromString(string s)
		{
			if(s == null)
			{
				return null;
			}
			var result = new KeyboardGeometryConfig();
			string column = "column ";
			string everyColumn = "everycolumn";
			string row = "row ";
			string everyRow = "everyrow";
			var minWidthToHeight = "minwidthtoheight";
			using(StringReader sr = new StringReader(s))
			{
				string currentString;
				while ((currentString = sr.ReadLine()) != null)
                {
                    // Only the keyword test uses the lowered copy; the value itself is cut from
                    // the original line at the keyword's length.
                    var lowerString = currentString.ToLowerInvariant();
					// Leading spaces are not trimmed, so an indented keyword or "#" is not
					// recognised.
					if(currentString.Length > 0 && !currentString.StartsWithInvariant("#"))
					{
						// Example: "Column 2:0.03" adds (2, 0.03) to ColumnSpacings; column and
						// row lines append, so repeated lines add further entries.
						if(lowerString.StartsWithInvariant(column))
						{
							var afterColumn = currentString.Substring(column.Length);
							result.ColumnSpacings.Add(ReadSpacingFromString(afterColumn));
						}
						else if(lowerString.StartsWithInvariant(row))
						{
							var afterRow = currentString.Substring(row.Length);
							result.RowSpacings.Add(ReadSpacingFromString(afterRow));
						}
						else if(lowerString.StartsWithInvariant(everyColumn))
						{
							// A missing colon is skipped quietly here, unlike on column and row
							// lines; when such a keyword repeats, the last line wins.
							var afterEveryColumn = currentString.Substring(everyColumn.Length);
							var indexOfColon = afterEveryColumn.IndexOf(":");
							if(indexOfColon != -1)
							{
								var afterColon = afterEveryColumn.Substring(indexOfColon + 1);
								var usefulData = FloatAdditions.TryParse(afterColon);
								result.HorizontalKeyMarginProportion = usefulData;
							}
						}
						else if(lowerString.StartsWithInvariant(everyRow))
						{
							var afterEveryRow = currentString.Substring(everyRow.Length);
							var indexOfColon = afterEveryRow.IndexOf(":");
							if(indexOfColon != -1)
							{
								var afterColon = afterEveryRow.Substring(indexOfColon + 1);
								var usefulData = FloatAdditions.TryParse(afterColon);
								result.VerticalKeyMarginProportion = usefulData;
							}
						}
                        else if(lowerString.StartsWithInvariant(minWidthToHeight))
                        {
                            var afterMinWidthToHeight = currentString.Substring(minWidthToHeight.Length);
                            var indexOfColon = afterMinWidthToHeight.IndexOf(":");
                            if(indexOfColon != -1)
                            {
                                var afterColon = afterMinWidthToHeight.Substring(indexOfColon + 1);
								var minSuggestedWidthToHeightRatio = FloatAdditions.TryParse(afterColon);
                                result.MinSuggestedWidthToHeightRatio = minSuggestedWidthToHeightRatio;
                            }
                        }
					}
				}
            }
			return result;
		}

		/// <summary>
		/// Reads through AppType.ResourceProvider, not the CalculatorResourceProvider that the
		/// layout files come from.
		/// </summary>
		public static KeyboardGeometryConfig FromPath(string path)
		{
			var superString = AppType.ResourceProvider.GetResourceReader(path, true, true).ReadToEnd();
			return FromString(superString);
		}
	}
}
