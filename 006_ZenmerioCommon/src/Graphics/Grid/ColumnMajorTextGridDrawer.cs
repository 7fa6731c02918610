/*
 * Specialises the column-major grid for strings. An empty string is an empty cell, and text is
 * measured and drawn with one lazily created font and the TextColor. PreDraw shades the top row in
 * light grey. Measuring and drawing both reuse the single attributed string held in
 * _RecyclableWorkString.
 */
using System; 
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Grid;

namespace Zenmerio.Common.Graphics.Grid
{
	public class ColumnMajorTextGridDrawer : ColumnMajorGridDrawer<string>
	{
		public override bool DatumIsEmpty(string datum) { return datum == ""; }
		public override bool DataAreEqual(string datum1, string datum2) { return datum1 == datum2; }
		public override string NewEmptyDatum() { return ""; }

		CommonFont _Font;
		public CommonFont Font 
		{ 
			get 
			{ 
				// The font is created on first use and then kept.
				if(_Font == null)
				{
					_Font = CommonFonts.TextGridFont(float.NaN);
				}
				return _Font;
			} 
		}

		public Color TextColor { get; set; }

		public ColumnMajorTextGridDrawer(List<List<string>> textColumns) : base(textColumns)
		{
			// The row height is the measured height of "A" rounded up, so 17.3 becomes 18.
			// TextColor is set before measuring because ContentSizeForDatum reads it.
			var sampleDatum = "A";
			TextColor = Color.Black;
			var size = ContentSizeForDatum(sampleDatum);
			
			var height = size.Height;
			RowContentHeight = (int)Math.Ceiling(height);
		}

		AttributedString _RecyclableWorkString { get; set; }
		public override void DrawDatum(GraphicsContext g, string datum, RectangleF rect, int rowIndex)
		{
			var font = Font;
			var color = TextColor;
			// Row 0 is left-aligned; every other row is right-aligned.
			HorizontalAlignmentEnum hAlign = rowIndex == 0 ? 
				HorizontalAlignmentEnum.Left : HorizontalAlignmentEnum.Right;
			_RecyclableWorkString = AttributedStrings.CreateOrUpdate(datum, font, color, hAlign, null, _RecyclableWorkString);
			g.DrawTextFoo(_RecyclableWorkString, rect);
		}

		public Color TopRowBackgroundColor { get { return Color.FromArgb(220, 220, 220); } }
		/// <summary>
		/// UpdateDatum adds these counts to the highest cell written, keeping 1 more column and 5
		/// more rows available for drawing.
		/// </summary>
		public override int GetExtraColumns()
		{ 
			return 1; 
		}
		public override int GetExtraRows() 
		{ 
			return 5; 
		}

		public override sealed SizeF ContentSizeForDatum(string datum)
		{
			var font = Font;
			var color = TextColor;
			{
				// The same work string that DrawDatum uses is refilled here before it is measured.
				_RecyclableWorkString = AttributedStrings.CreateOrUpdate(datum, font, color, _RecyclableWorkString);
				var ts = WJOperatingSystem.TS;
				var bs = ts.BoundingSize(_RecyclableWorkString, false, float.NaN); 

				return bs;
			}
		}

		public override void PreDraw(GraphicsContext g)
		{
			int wholeWidth = GetContentWidth();
			Color topRowBackgroundColor = TopRowBackgroundColor;

			int rowDY = GetRowDY();

			// The band starts at the top, spans the whole content width and is one row step tall.
			var r = new RectangleF(0, 0, wholeWidth, rowDY);
			g.DrawFilledRectangleSetsStrokeWidth(r, topRowBackgroundColor);
		}
	}
}
