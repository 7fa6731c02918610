using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common
{
	/// <summary>
	/// Builders for attributed strings. CreateOrUpdate reuses a recycled string when one is
	/// given, so drawing code that runs every frame allocates nothing.
	/// </summary>
	public static class AttributedStrings
	{
		/// <summary>
		/// Returns recycle, updated in place, or a new string when recycle is null. Only the
		/// alignments given are set; a recycled string keeps the others.
		/// </summary>
		public static AttributedString CreateOrUpdate(string text, Func<CommonFont> fontGetter, Color color,
			HorizontalAlignmentEnum? horizontalAlignment, VerticalAlignmentEnum? verticalAlignment, AttributedString recycle)
		{
			var result = recycle;
			if (result == null)
			{
				result = new AttributedString(text, fontGetter, color);
			}
			else
			{
				result.Text = text;
				result.FontGetter = fontGetter;
				result.SetTextColor(color);
			}
			if (horizontalAlignment.HasValue)
			{
				result.HorizontalAlignmentQ = horizontalAlignment;
			}
			if (verticalAlignment.HasValue)
			{
				result.VerticalAlignmentQ = verticalAlignment;
			}
			return result;
		}

		public static AttributedString CreateOrUpdate(string text, CommonFont font, Color color,
			HorizontalAlignmentEnum? horizontalAlignment, VerticalAlignmentEnum? verticalAlignment, AttributedString recycle)
		{
			return CreateOrUpdate(text, () => font, color, horizontalAlignment, verticalAlignment, recycle);
		}

		public static AttributedString CreateOrUpdate(string text, Func<CommonFont> fontGetter, Color color, AttributedString recycle = null)
		{
			return CreateOrUpdate(text, fontGetter, color, null, null, recycle);
		}

		public static AttributedString CreateOrUpdate(string text, CommonFont font, Color color, AttributedString recycle = null)
		{
			return CreateOrUpdate(text, () => font, color, null, null, recycle);
		}

		/// <summary>
		/// For strings only measured, never drawn: the colour is left as it was (black when new).
		/// </summary>
		public static AttributedString SansColor(string text, CommonFont font, AttributedString recycle)
		{
			var color = recycle?.GetTextColor() ?? Color.Black;
			return CreateOrUpdate(text, font, color, recycle);
		}

		/// <summary>
		/// An empty black string in the last-resort font.
		/// </summary>
		public static AttributedString Empty()
		{
			return new AttributedString("", () => LastResorts.Font, Color.Black);
		}

		/// <summary>
		/// Lays the rows out as text columns: each cell is padded with spaces to the widest cell
		/// of its column, measured in the prototype's font, and columns are separated by at least
		/// spacing spaces. Returns one string per row, in the prototype's font and colour, with
		/// the given alignment. A row shorter than the others leaves its missing cells empty.
		/// </summary>
		public static List<AttributedString> FauxColumns(List<List<string>> rows, IAttributedString prototype,
			HorizontalAlignmentEnum alignment, int spacing)
		{
			var ts = TextSizing.Current;
			Func<string, float> width = (string s) =>
			{
				var probe = new AttributedString(prototype);
				probe.Text = s;
				return ts.BoundingWidth(probe);
			};
			var columnCount = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
			var columnWidths = Enumerable.Range(0, columnCount)
				.Select(c => rows.Max(r => c < r.Count ? width(r[c]) : 0))
				.ToList();
			var spaceWidth = Math.Max(width(" "), 1);
			var result = new List<AttributedString>();
			foreach (var row in rows)
			{
				var text = "";
				for (int c = 0; c < columnCount; c++)
				{
					var cell = c < row.Count ? row[c] : "";
					text += cell;
					if (c < columnCount - 1)
					{
						var missing = columnWidths[c] - width(cell);
						var spaces = (int)Math.Ceiling(missing / spaceWidth) + spacing;
						text += new string(' ', spaces);
					}
				}
				var line = new AttributedString(prototype);
				line.Text = text;
				line.HorizontalAlignmentQ = alignment;
				result.Add(line);
			}
			return result;
		}
	}
}
