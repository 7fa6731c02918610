/*
 * Row-major grid of attributed strings, measured by the platform's text measurer and drawn as
 * text. The constructor sets the row content height from the first non-empty string in the data.
 * When every cell is empty, it measures the letter "A" in the grid font instead, and every row is
 * as tall as that sample.
 */
namespace Zenmerio.Common.Graphics.Grid {
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class RowMajorTextGridDrawer : RowMajorGridDrawer<AttributedString> {
        public RowMajorTextGridDrawer(List<List<AttributedString>> textRows) : base(textRows) {
            AttributedString sample = null;
            foreach (var row in textRows) {
                // After a sample is found the remaining rows are skipped; break only leaves the
                // inner loop.
                if (sample is null) {
                    foreach (var datum in row) {
                        if (!DatumIsEmpty(datum)) {
                            sample = datum;
                            break;
                        }
                    }
                }
            }
            if (sample is null) {
                sample = new AttributedString("A", CommonFonts.TextGridFont(float.NaN), Color.Black);
            }
            TextColor = Color.White;
            Font = CommonFonts.TextGridFont(float.NaN);
            var sampleSize = ContentSizeForDatum(sample);
            var sampleHeight = sampleSize.Height;
            RowContentHeight = (int)Math.Ceiling(sampleHeight);
        }

        public Color TextColor { get; set; }
        public CommonFont Font { get; set; }

        public override bool DatumIsEmpty(AttributedString datum) {
            var isEmpty = true;
            if (datum != null && !string.IsNullOrEmpty(datum.Text)) {
                isEmpty = false;
            }
            return isEmpty;
        }

        /// <summary>
        /// Equality is by reference, so a new string with the same text still counts as a change in
        /// UpdateDatum.
        /// </summary>
        public override bool DataAreEqual(AttributedString datum1, AttributedString datum2) {
            return ReferenceEquals(datum1, datum2);
        }

        /// <summary>
        /// New empty cells take the grid's current font and text color.
        /// </summary>
        public override AttributedString NewEmptyDatum() {
            return new AttributedString("", Font, TextColor);
        }

        public override SizeF ContentSizeForDatum(AttributedString datum) {
            return WJOperatingSystem.TS.BoundingSize(datum, false, float.NaN);
        }

        public override void DrawDatum(GraphicsContext g, AttributedString datum, RectangleF rect, int rowIndex) {
            g.DrawTextFoo(datum, rect, float.NaN);
        }
    }
}
