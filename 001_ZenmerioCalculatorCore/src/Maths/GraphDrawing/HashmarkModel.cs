/*
 * Holds one hashmark (its screen center, label text, axis and which side the label goes) and draws
 * its tick and label. Instances come from a static pool shared by all drawers: GetOrCreate takes
 * one and sets every property, and Dispose pushes it back rather than freeing anything. The
 * label's attributed string is cached per instance and rebuilt in place on each use, so measuring
 * and drawing reuse one object.
 */
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing {
    // Used to determine the coordinates of the center of the mark and the body content of an attributedLabelText.

    partial class HashmarkModel : IDisposable, IReset {

        /// <summary>
        /// Shared by every HashmarkModel, so a disposed instance may be handed out again by the
        /// next GetOrCreate.
        /// </summary>
        private static Stack<HashmarkModel> Pool = new Stack<HashmarkModel>();
        public PointF Center { get; set; }
        public string LabelText { get; set; }
        public bool XAxis { get; set; }
        public bool OppositeOffset { get; set; }

        /// <summary>
        /// Gap between the tick end and the label: 0.03 of the main screen's inch length, rounded.
        /// </summary>
        public float MarkToLabelSpacing {
            get {
                return (Screen.MainScreen.ScreenInch * 0.03f).RoundToFloat();
            }
        }

        public HashmarkModel() { }
        public HashmarkModel(PointF center, string text, bool xAxis, bool labelRightOrTop = false) 
        : this () {
            this.Center = center;
            this.LabelText = text;
            this.XAxis = xAxis;
            this.OppositeOffset = labelRightOrTop;
        }

        /// <summary>
        /// Returns the instance to the pool. The caller must drop its reference, since the next
        /// GetOrCreate can reuse and overwrite it.
        /// </summary>
        public void Dispose() {
            Pool.Push(this);
        }

        public void Reset() {
            LabelText = "";
            OppositeOffset = false;
            XAxis = true;
            Center = default(PointF);
        }

        public float MinimumInset {
            get {
                return 5;
            }
        }

        /// <summary>
        /// OppositeOffset is reset to false so a reused instance does not keep the previous mark's
        /// side.
        /// </summary>
        public static HashmarkModel GetOrCreate(PointF center, string text, bool xAxis) {
            HashmarkModel res = Pool.GetOrCreate();
            res.Center = center;
            res.LabelText = text;
            res.XAxis = xAxis;
            res.OppositeOffset = false;
            return res;
        }

        // Location is the node location on screen = center of hashmark.
        // We assume canvas has already been set.
        public void DrawMark(GraphicsContext g, float halfMarkLength) {
            // X-axis ticks run vertically across the center and y-axis ticks horizontally.
            // halfMarkLength extends each way, so a tick is twice that long. This only adds lines;
            // the caller's DrawPath strokes them.
            var center = this.Center;
            float cx = center.X;
            float cy = center.Y;
            if (XAxis) {
                g.DrawLine(cx, cy - halfMarkLength, cx, cy + halfMarkLength);
            } else {
                g.DrawLine(cx - halfMarkLength, cy, cx + halfMarkLength, cy);
            }
            return;
        }

        AttributedString _CacheAttributedLabelText;

        /// <summary>
        /// Falls back to the default hashmark font when none is given, then updates the cached
        /// string in place. The returned object is shared with later calls on this model.
        /// </summary>
        public AttributedString AttributedLabelText(GraphicsContext g, Color color, CommonFont fontQ = null) {
            CommonFont font = fontQ;
            if (font == null) {
                font = CalculatorFonts.DefaultHashmarkLabelFont(float.NaN);
            }
            var str = this.LabelText;
            _CacheAttributedLabelText = AttributedStrings.CreateOrUpdate(str, font, color, _CacheAttributedLabelText);
            return _CacheAttributedLabelText;
        }

        public SizeF LabelSizeOnScreen(GraphicsContext g) {
            // Measured with the default font and default color, so the size can differ from a
            // label drawn with a scaled font in LabelMark.
            var cas = this.AttributedLabelText(g, default(Color));
            var res = g.BoundingRectangle(cas, true, float.NaN).Size;
            return res;
        }

        public float LabelWidthOnScreen(GraphicsContext g) {
            var res = LabelSizeOnScreen(g).Width;
            return res;
        }

        public float LabelHeightOnScreen(GraphicsContext g) {
            var res = LabelSizeOnScreen(g).Height;
            return res;
        }

        public RectangleF LabelMark(GraphicsContext g, float halfMarkLength, Color color, RectangleF avoidRect1, RectangleF avoidRect2, RectangleF graphOuterRect, CommonFont font) {
            // Works out the size of the LabelText.  Returns the rect of the drawn label, or NaN if it would hit one of the avoid rects.
            var cas = this.AttributedLabelText(g, color, font);
            RectangleF bounds = g.BoundingRectangle(cas, true, float.NaN);
            float xSpan = bounds.Width;
            float ySpan = bounds.Height;
            bool xAxis = this.XAxis;
            RectangleF myRect;
            PointF origin = Center;
            float cx = origin.X;
            float cy = origin.Y;
            float ascender = TextSizingAdditions.Ascent(WJOperatingSystem.TS, font);
            float labelSpacing = MarkToLabelSpacing;
            bool oppositeOffset = this.OppositeOffset;
            // The anchor moves centerShift from the center. X-axis marks move to larger y, or to
            // smaller y with OppositeOffset. Y-axis marks move to smaller x, or to larger x with
            // OppositeOffset.
            float centerShift = halfMarkLength + labelSpacing;
            if (xAxis) {
                if (oppositeOffset) {
                    myRect = RectangleFAdditions.RectangleRelativeToPoint(cx, cy - centerShift, xSpan, ySpan, 0.5f, 1);
                } else {
                    myRect = RectangleFAdditions.RectangleRelativeToPoint(cx, cy + centerShift, xSpan, ySpan, 0.5f, 0);
                }
            } else {
                if (oppositeOffset) {
                    myRect = RectangleFAdditions.RectangleRelativeToPoint(cx + centerShift, cy, xSpan, ySpan, 0, 0.5f);
                } else {
                    myRect = RectangleFAdditions.RectangleRelativeToPoint(cx - centerShift, cy, xSpan, ySpan, 1, 0.5f);
                }
            }
            // Any overlap with either avoid rect skips the label and returns NaN, which LabelMarks
            // passes on as the next label's avoid rect.
            if (myRect.ReallyIntersectsWith(avoidRect1)) return RectangleFAdditions.NaN;
            if (myRect.ReallyIntersectsWith(avoidRect2)) return RectangleFAdditions.NaN;
            // Text is drawn at its baseline, so the top of myRect is moved down by the font
            // ascent.
            g.DrawTextXY(cas, myRect.X, myRect.Y + ascender, float.NaN);
            return myRect;
        }


    }

}
