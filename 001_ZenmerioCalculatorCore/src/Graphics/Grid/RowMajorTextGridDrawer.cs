/*
 * Grid of attributed strings laid out row-major. Its row content height is fixed at construction
 * from the first non-empty cell. When every cell is null or empty, a placeholder "A" in the
 * text-grid font is measured instead. The overrides here give the RowMajorGridDrawer base how to
 * test, compare, create, measure and draw cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Grid;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
	public class RowMajorTextGridDrawer : RowMajorGridDrawer<AttributedString>
	{
		#region Constructors

		public RowMajorTextGridDrawer(List<List<AttributedString>> textRows)
            : base(textRows)
		{
			AttributedString firstAttributed = null;
			foreach (var row in textRows)
			{
				// Once a cell is found, the remaining rows are skipped; the inner break alone
				// would only leave the current row.
				if (firstAttributed != null) continue;
				foreach (var datum in row)
				{
					if (DatumIsEmpty(datum)) continue;
					firstAttributed = datum;
					break;
				}
			}
			if (firstAttributed == null)
			{
				firstAttributed = new AttributedString("A", PCLFonts.TextGridFont, Color.Black);
			}
			// These are set before measuring, and NewEmptyDatum uses them for the white text of
			// cells added later.
			this.TextColor = Color.White;
			this.Font = PCLFonts.TextGridFont;
			var size = ContentSizeForDatum(firstAttributed);
			var rawHeight = size.Height;
			// The height is rounded up to whole units, so a measured 14.3 gives 15 for every row.
			RowContentHeight = (int)Math.Ceiling(rawHeight);
		}

		#endregion

		#region Overrides

		public override bool DatumIsEmpty(AttributedString datum)
		{
			// A null cell and a cell with null or empty text both count as empty; whitespace text
			// does not.
			var result = true;
			if (datum != null)
			{
				var text = datum.Text;
				if ((!string.IsNullOrEmpty(text)))
				{
					result = false;
				}
			}
			return result;
		}

		public override bool DataAreEqual(AttributedString datum1, AttributedString datum2)
		{
			var result = datum1 == datum2;
			return result;
		}

		public override AttributedString NewEmptyDatum()
		{
			return new AttributedString(string.Empty, Font, TextColor);
		}
		#endregion

		#region Properties

		public Color TextColor { get; set; }

		public PCLFont Font { get; set; }

		#endregion

		public override SizeF ContentSizeForDatum(AttributedString datum)
		{
			var size = WJOperatingSystem.TS.BoundingSize(datum);
			return size;
		}

		public override void DrawDatum(GraphicsContext g, AttributedString datum, RectangleF rect, int rowIndex)
		{
			g.DrawTextFoo(datum, rect);
		}
		
		public override void SetAllFont(PCLFont font)
		{
			// Only the BaseFont of cells already in the grid changes; the Font property and
			// RowContentHeight stay as they were set in the constructor.
			var data = this.FlattenData;
			foreach (var datum in data)
			{
				datum.BaseFont = font;
			}
		}
	}
}
