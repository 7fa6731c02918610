/*
 * Draws a grid of strings stored column by column, measuring and rendering each cell as text in
 * the text grid font. The constructor measures one letter to fix the row content height, so each
 * row is as tall as one line of that font. Row 0 is drawn centred over a light grey band that
 * PreDraw fills, and every other row is right-aligned.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    public class ColumnMajorTextGridDrawer : ColumnMajorGridDrawer<string>
    {
        private PCLFont _Font;

        public ColumnMajorTextGridDrawer(
            List<List<string>> textColumns
        ) : base(textColumns)
        {
            // Only the height of this sample is used. Column widths are measured later from the
            // real cells.
            string sampleDatum = "A";
            // Must be set before the measurement below, because ContentSizeForDatum builds its
            // attributed string with TextColor.
            this.TextColor = Color.Black;
            SizeF datumSize = ContentSizeForDatum(sampleDatum);
            float rowHeight = datumSize.Height;
            // Rounded up so the row is at least as tall as the measured text. For example, a
            // height of 17.2 gives 18.
            this.RowContentHeight = (int)Math.Ceiling(rowHeight);
        }

        public override bool DatumIsEmpty(string datum)
        {
            // Only the empty string counts as empty, so whitespace is kept as data. Null never
            // reaches this check from UpdateDatum, which tests it first.
            bool result = datum == String.Empty;
            return result;
        }

        public override bool DataAreEqual(string datum1, string datum2)
        {
            bool result = datum1 == datum2;
            return result;
        }

        public override string NewEmptyDatum()
        {
            return string.Empty;
        }

        public PCLFont Font
        {
            get
            {
                // The font is fetched on first use and kept for later calls.
                if (_Font == null)
                {
                    _Font = PCLFonts.TextGridFont;
                }
                return _Font;
            }
        }

        public Color TextColor
        {
            get;
            set;
        }

        public override void DrawDatum(GraphicsContext g, string datum, RectangleF rect, int rowIndex)
        {
            PCLFont font = Font;
            Color textColor = TextColor;
            bool isHeader = rowIndex == 0;
            HorizontalAlignmentEnum hAlign = isHeader
                ? HorizontalAlignmentEnum.Center
                : HorizontalAlignmentEnum.Right;
            AttributedString attrString = new AttributedString(
                datum,
                font,
                textColor,
                hAlign,
                null
            );
            g.DrawText(attrString, rect);
        }

        public Color TopRowBackgroundColor
        {
            get
            {
                return Color.FromArgb(220, 220, 220);
            }
        }

        public override int GetExtraColumns()
        {
            return 1;
        }

        public override int GetExtraRows()
        {
            // Through UpdateDatum, editing row r keeps at least r + 6 rows drawn. For example,
            // editing row 3 draws 9 rows.
            return 5;
        }

        public override SizeF ContentSizeForDatum(string datum)
        {
            PCLFont font = Font;
            Color textColor = TextColor;
            AttributedString attrString = new AttributedString(datum, font, textColor, (AttributeCollection)null);
            SizeF datumSize = WJOperatingSystem.TS.BoundingSize(attrString, null);
            return datumSize;
        }

        public override void PreDraw(GraphicsContext g)
        {
            // The band spans the full content width and one row pitch from the top, covering row 0
            // with its padding and border.
            int width = GetContentWidth();
            Color topRowBackgroundColor = TopRowBackgroundColor;
            int rowDY = GetRowDY();
            RectangleF topRow = new RectangleF(
                0, 
                0, 
                width, 
                rowDY
            );
            g.DrawFilledRectangleSetsStrokeWidth(
                topRow,
                topRowBackgroundColor
            );
        }
    }
}
