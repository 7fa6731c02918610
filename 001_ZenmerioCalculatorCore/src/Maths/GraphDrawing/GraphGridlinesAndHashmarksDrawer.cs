/*
 * Draws a rectangular graph's axes, gridlines and hashmark ticks onto a GraphicsContext, and later
 * their labels. Draw runs in this order: axes, then X marks and X gridlines, then Y marks and Y
 * gridlines, then all ticks. When the graph keeps X and Y at the same scale, the X pass hands its
 * 125 input and mark spacing to the Y pass so both axes share spacing. Hashmarks is the shared
 * state: AddMarksX and AddMarksY append pooled HashmarkModel objects, DrawMarks and LabelMarks
 * read them, and Reset returns them to the pool and empties the list.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Functions.Visiting;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    // BASE CLASS HANDLES MORE OR LESS RECTANGULAR GRID

    class GraphGridlinesAndHashmarksDrawer {

        /// <summary>
        /// The X pass must run first because its outputs seed the Y pass. When X marks are off, NaN
        /// and int.MinValue mean "not computed", so the Y side derives its own spacing from its own
        /// range.
        /// </summary>
        public void Draw(GraphicsContext g, bool hashmarksXAxis, bool hashmarksYAxis, bool quickly, HashmarkType markType, IGetWindowModel getModel, IGetGraphSettings getSettings) {
            GraphSettings gs = getSettings.GetGraphSettings();
            DrawAxes(g, gs);
            int input125Kept;
            double markSpacingKept;
            if (hashmarksXAxis) {
                AddMarksX(g, markType, out input125Kept, out markSpacingKept, getModel, true);
                DrawGridlinesX(g, quickly, input125Kept, markSpacingKept, markType, getModel);
            } else {
                markSpacingKept = double.NaN;
                input125Kept = int.MinValue;
            }
            // With same-scale adjustment the Y axis reuses the X mark spacing, except for trig
            // marks, whose spacing is not carried over. The 125 input is carried over in both
            // cases.
            bool axispow = gs.AdjustmentMode.SameScaleXAndY();
            double sp = (axispow && (markType != HashmarkType.Trig)) ? markSpacingKept : double.NaN;
            int in125 = (axispow) ? input125Kept : int.MinValue;
            if (hashmarksYAxis) {
                AddMarksY(g, ref sp);
            }
            // Y gridlines are drawn even when Y hashmarks are off. In that case sp is still NaN or
            // the X spacing, and GridlineSpacingY fills it in.
            DrawGridlinesY(g, quickly, in125, sp, gs);
            // Ticks of both axes are drawn last in one pass. Labels are not drawn here but by
            // LabelMarks.
            DrawMarks(g, gs);
        }

        public IGridlinesAndHashmarks TargetElement { get; set; }
        /// <summary>
        /// Draw does not clear this list, so marks from earlier calls stay until Reset.
        /// </summary>
        public List<HashmarkModel> Hashmarks{ get; set; }

        public GraphGridlinesAndHashmarksDrawer(IGridlinesAndHashmarks targetElement) {
            TargetElement = targetElement;
            Hashmarks = new List<HashmarkModel>();
        }

        /// <summary>
        /// Passes Min125InputSatisfying a predicate that accepts only spacings strictly above delta
        /// / maxMarks, so roughly no more than maxMarks marks span delta. For example, delta 20 and
        /// maxMarks 10 give a threshold of 2, so a spacing of exactly 2 is rejected.
        /// </summary>
        public static int HashmarkSpacingInput(double delta, double maxMarks) {
            double minMarkDelta = delta / maxMarks;
            return GraphAndPlotStatics.Min125InputSatisfying((spacing) => spacing > minMarkDelta);
        }

        /// <summary>
        /// Uses the visible X range; HashmarkSpacingInputY does the same with the Y range.
        /// </summary>
        protected int HashmarkSpacingInputX() {
            IGridlinesAndHashmarks target = TargetElement;
            GraphInfo info = target.GetGraphInfo();
            double max = info.XMax;
            double min = info.XMin;
            double delta = max - min; //distance in XYModel that the graph screen spans
            double maxMarks = target.MaxHashmarks;
            return HashmarkSpacingInput(delta, maxMarks);
        }

        protected int HashmarkSpacingInputY() {
            IGridlinesAndHashmarks target = TargetElement;
            GraphInfo info = target.GetGraphInfo();
            double max = info.YMax;
            double min = info.YMin;
            double delta = max - min;
            double maxMarks = target.MaxHashmarks;
            return HashmarkSpacingInput(delta, maxMarks);
        }

        /// <summary>
        /// Returns positive infinity when the target wants zero gridlines per mark, which
        /// DrawGridlinesX treats as "draw none". Otherwise each mark interval is split evenly: mark
        /// spacing 5 with 5 gridlines per mark gives 1.
        /// </summary>
        public double GridlineSpacingX(bool forQuickDraw, int input125, double markSpacing, HashmarkType markType) {
            var target = TargetElement;
            int gridlinesPerHashmark = target.GridlinesPerHashmark(input125, forQuickDraw, markType);
            if (0 == gridlinesPerHashmark) {
                return double.PositiveInfinity;
            }
            return markSpacing / gridlinesPerHashmark;
        }
        /// <summary>
        /// int.MinValue means no shared 125 input, so one is derived from the Y range. A NaN
        /// majorLineSpacing is likewise filled in and written back for the caller, and it is set to
        /// infinity when there are no gridlines. The type passed is always Default here, even when
        /// the X marks are trig.
        /// </summary>
        public double GridlineSpacingY(bool forQuickDraw, int input125, ref double majorLineSpacing) {
            var target = TargetElement;
            if (input125 == int.MinValue) {
                input125 = HashmarkSpacingInputY(); 
            }
            int gridlinesPerHashmark = target.GridlinesPerHashmark(input125, forQuickDraw, HashmarkType.Default);
            if (0 == gridlinesPerHashmark) {
                majorLineSpacing = double.PositiveInfinity;
                return double.PositiveInfinity;
            }
            if (double.IsNaN(majorLineSpacing)) {
                majorLineSpacing = GraphAndPlotStatics.FirstDigit125(input125, HashmarkType.Default);
            }
            return majorLineSpacing / gridlinesPerHashmark;
        }

        /// <summary>
        /// Convenience overload that always adds the marks and discards the 125 input and spacing.
        /// </summary>
        public void AddMarksX(GraphicsContext g, HashmarkType markType, IGetWindowModel getModel) {
            AddMarksX(g, markType, out int i, out double d, getModel, true);
        }

        // INPUT IS A VARIABLE ON WHICH A 125 SERIES NUMBER IS CALLED THE "125 INPUT", SEE GraphAndPlotStatics
        // THE 125 INPUT FOR X MARKS IS HashmarkSpacingInputX(), OBTAINED BY FORCING A CERTAIN NUMBER OF HASHMARKS
        // THE 125 INPUT FOR Y MARKS GOVERNED BY HashmarkSpacingInputY(), SINCE MARKS AND GRIDLINES ARE THE SAME THING
        // OUTPUT INCLUDES THE 125 INPUT, SPACING BETWEEN TWO CONSECUTIVE MARKS, AND THE ACTUAL LIST OF MARKS INCL
        // LOCATION AND MAGNITUDE.

        public void AddMarksX(GraphicsContext g, HashmarkType markType, out int input125, out double markSpacing, IGetWindowModel getModel, bool really) {
            var target = TargetElement;
            GraphInfo info = target.GetGraphInfo();
            double min = info.XMin;
            double max = info.XMax;
            AngleMode mode = getModel.GetAngleModeViaWM();
            // Default marks take a 125-series step from the X range. Trig marks use multiples of π
            // expressed in the current angle setting, choosing the first series value x for which
            // x times that π value times 7.5 exceeds the visible width. Any other mark type throws
            // BreakingException.
            switch (markType) {
                case HashmarkType.Default:
                    input125 = HashmarkSpacingInputX();
                    markSpacing = GraphAndPlotStatics.FirstDigit125(input125, HashmarkType.Default);
                    break;
                case HashmarkType.Trig:
                    double piRadians = TrigFunction.StaticRadToSettings(Math.PI, getModel).Real;
                    input125 = GraphAndPlotStatics.Min125InputSatisfying((x) => (x * piRadians * 7.5) > max - min);
                    double mult;
                    // Input -2 is special-cased to a quarter of π rather than the series value.
                    if (-2 == input125) {
                        mult = 0.25;
                    } else {
                        mult = GraphAndPlotStatics.FirstDigit125(input125, markType);
                    }
                    markSpacing = mult * piRadians;
                    break;
                default:
                    throw new BreakingException();
            }
            // With really false, only the 125 input and spacing are produced and no marks are
            // added.
            if (really) {
                // iMin and iMax are the integer multiples of markSpacing inside [min, max]. For
                // example, min -3.2, max 7 and spacing 2 give iMin -1 and iMax 3, so marks fall at
                // -2, 2, 4 and 6, with 0 skipped at the origin.
                double iPre = min / markSpacing;
                double top = max / markSpacing;
                double iMin = Math.Ceiling(iPre);
                double iMax = Math.Floor(top);
                // Clamping keeps the ticks on the top or bottom edge when the x-axis is off
                // screen.
                float lineY = info.ToScreenY(0);
                float hos = info.HeightOnScreen;
                lineY = Math.Max(lineY, 0);
                lineY = Math.Min(lineY, hos);
                var marks = this.Hashmarks;
                bool shiftOppositeSide  = false;
                bool firstOfLoop = true;
                for (double i = iMin; i <= iMax; i++) {
                    if (0 == i) continue;
                    double mark = i * markSpacing;
                    float markScreen = info.ToScreenX(mark);
                    PointF screen = new PointF(markScreen, lineY);
                    string markString;
                    switch (markType) {
                        case HashmarkType.Default:
                            markString = mark.ToString();
                            break;
                        case HashmarkType.Trig:
                            if (AngleMode.Radians == mode) {
                                // In radian mode the label is the series multiplier times i with a
                                // π suffix via TermDisplayString, not the decimal value of mark.
                                markString = (GraphAndPlotStatics.FirstDigit125(input125, markType) * i).ToString().TermDisplayString("π", false, false);
                            } else {
                                markString = (mark).ToString();
                            }
                            break;
                        default:
                            markString = mark.ToString();
                            break;
                    }
                    HashmarkModel markModel = HashmarkModel.GetOrCreate(screen, markString, true);
                    marks.Add(markModel);
                    // Only the first mark decides. If its label height plus spacing and inset is
                    // less than lineY, the distance from the top edge to the axis, every mark from
                    // this loop gets OppositeOffset, which LabelMark uses to put x-axis labels on
                    // the other side of the tick.
                    if (firstOfLoop && (markModel.MarkToLabelSpacing + markModel.MinimumInset + markModel.LabelHeightOnScreen(g)) < lineY) {
                        shiftOppositeSide = true;
                    }
                    firstOfLoop = false;
                    if (shiftOppositeSide ) {
                        markModel.OppositeOffset = true;
                    }
                }
            }
        }

        public void AddMarksY(GraphicsContext g, ref double markSpacing) {
            GraphInfo info = TargetElement.GetGraphInfo();
            double min = info.YMin;
            double max = info.YMax;
            // NaN means no shared X spacing was handed over, so the Y axis picks its own from its
            // range.
            if (double.IsNaN(markSpacing)) {
                int in125 = HashmarkSpacingInputY();
                markSpacing = GraphAndPlotStatics.FirstDigit125(in125, HashmarkType.Default);
            }
            double iPre = min / markSpacing;
            double top = max / markSpacing;
            double iMin = Math.Ceiling(iPre);
            double iMax = Math.Floor(top);
            // Clamped like lineY in AddMarksX, so ticks sit on the left or right edge when the
            // y-axis is off screen.
            float lineX = info.ToScreenX(0);
            lineX = Math.Max(lineX, 0);
            lineX = Math.Min(lineX, info.WidthOnScreen);
            List<HashmarkModel> marks = this.Hashmarks;
            bool shiftOppositeSide  = false;
            for (double i = iMin; i <= iMax; i++) {
                if (0 == i) continue;
                double mark = i * markSpacing;
                float markScreen = info.ToScreenY(mark);
                PointF screen = new PointF(lineX, markScreen);
                string markString = mark.ToString();
                HashmarkModel markModel = HashmarkModel.GetOrCreate(screen, markString, false);
                float width = markModel.LabelWidthOnScreen(g);
                // Once any label's needed room exceeds lineX, the distance from the left edge to
                // the axis, the flag stays set for the rest of the loop.
                if (((!shiftOppositeSide ) &&
                (width + markModel.MarkToLabelSpacing + markModel.MinimumInset + markModel.LabelWidthOnScreen(g)) > lineX)) {
                    shiftOppositeSide = true;
                }
                marks.Add(markModel);
            }
            // The flip applies to every y-axis mark in Hashmarks, including any added by earlier
            // calls. X-axis marks keep their setting.
            if (shiftOppositeSide ) {
                foreach (HashmarkModel markModel in marks) {
                    if (!markModel.XAxis) {
                        markModel.OppositeOffset = true;
                    }
                }
            }
        }

        /// <summary>
        /// Both axes are drawn through the screen position of 0 without the clamping used for the
        /// ticks. The two lines go into one path, which DrawPath flushes.
        /// </summary>
        public void DrawAxes(GraphicsContext g, GraphSettings gs) {
            IGridlinesAndHashmarks target = TargetElement;
            GraphInfo info = target.GetGraphInfo();
            float strokeWidth = gs.AxisStrokeWidth * info.LineWidthScaleFactor;
            g.SetStrokeWidth(strokeWidth);
            float width = info.WidthOnScreen;
            float height = info.HeightOnScreen;
            float yAxis = info.ToScreenY(0);
            float xAxis = info.ToScreenX(0);
            Color axesColor = target.GetAxesColor();
            g.SetColor(axesColor);
            g.DrawLine(xAxis, 0, xAxis, height);
            g.DrawLine(0, yAxis, width, yAxis);
            g.DrawPath();
        }

        public void DrawGridlinesX(GraphicsContext g, bool quickly, int input125, double markSpacing, HashmarkType markType, IGetWindowModel getModel) {
            var target = TargetElement;
            // Infinite spacing means no gridlines, so only the trailing DrawPath runs.
            double spacing = GridlineSpacingX(quickly, input125, markSpacing, markType);
            // Light lines use gridline color 0, and lines that fall on a hashmark use color 5.
            Color lightColor = target.GetGridlineColor(0);
            Color darkColor = target.GetGridlineColor(5);
            if (spacing.IsFinite()) {
                GraphInfo info = target.GetGraphInfo();
                float strokeWidth = getModel.GetGraphSettingsViaWM().GridLineStrokeWidth * info.LineWidthScaleFactor;
                g.SetStrokeWidth(strokeWidth);
                float height = info.HeightOnScreen;
                double left = info.XMin;
                double right = info.XMax;
                // far is the index of the first gridline at or right of XMin, jump is the number
                // of gridlines per mark interval, and i is the position within that interval, so i
                // is 0 exactly on multiples of markSpacing. For example, spacing 1, mark spacing 5
                // and XMin -3.2 give far -3, jump 5 and i 2, so the line at x 0 is the first dark
                // one.
                double far = Math.Ceiling((left / spacing));
                int farInt = (far).RoundToInt();
                int jump = (markSpacing / spacing).RoundToInt();
                int i = (farInt).ModulusPositive(jump);
                for (double x = far * spacing; x <= right; x += spacing) {
                    float screen = info.ToScreenX(x);
                    bool dark = (i == 0);
                    Color color = (dark) ? darkColor : lightColor;
                    g.SetColor(color);
                    g.DrawLine(screen, 0, screen, height);
                    i = (i + 1) % jump;
                    bool newDark = (i == 0);
                    // The pending path is flushed whenever the next line switches between dark and
                    // light, so each path holds lines of one color only.
                    if (dark != newDark) {
                        g.DrawPath();
                    }
                }
            }
            g.DrawPath();
        }

        public void DrawGridlinesY(GraphicsContext g, bool quickly, int input125, double forceSpacing, GraphSettings gs) {
            IGridlinesAndHashmarks target = TargetElement;
            // GridlineSpacingY fills in forceSpacing by reference, so jump below uses the same
            // major spacing that set the gridline count.
            double spacing = GridlineSpacingY(quickly, input125, ref forceSpacing);
            Color lightColor = target.GetGridlineColor(0);
            Color darkColor = target.GetGridlineColor(5);
            if (spacing.IsFinite()) {
                GraphInfo info = target.GetGraphInfo();
                float strokeWidth = gs.GridLineStrokeWidth * info.LineWidthScaleFactor;
                g.SetStrokeWidth(strokeWidth);
                float width = info.WidthOnScreen;
                double bottom = info.YMin;
                double top = info.YMax;
                // Uses the same indexing as DrawGridlinesX, running upward from YMin.
                double far = Math.Ceiling((bottom / spacing));
                int farInt = (far).RoundToInt();
                int jump = (forceSpacing / spacing).RoundToInt();
                int i = (farInt).ModulusPositive(jump);
                for (double y = far * spacing; y <= top; y += spacing) {
                    float screen = info.ToScreenY(y);
                    bool dark = (i == 0);
                    Color color = (dark) ? darkColor : lightColor;
                    g.SetColor(color);
                    g.DrawLine(0, screen, width, screen);
                    i = (i + 1) % jump;
                    bool newDark = (i == 0);
                    if (dark != newDark) {
                        g.DrawPath();
                    }
                }
            }
            g.DrawPath();
        }

        public void DrawMarks(GraphicsContext g, GraphSettings gs) {
            var target = TargetElement;
            GraphInfo info = target.GetGraphInfo();
            // Ticks of both axes share one stroke width, color and length, and are drawn as one
            // path.
            float strokeWidth = gs.HashmarkStrokeWidth * info.LineWidthScaleFactor;
            g.SetStrokeWidth(strokeWidth);
            List<HashmarkModel> marks = this.Hashmarks;
            Color hashmarkColor = target.GetHashmarkColor();
            g.SetColor(hashmarkColor);
            float length = TargetElement.GetHashmarkLength();
            foreach (var markModel in marks) {
                markModel.DrawMark(g, length);
            }
            g.DrawPath();
        }

        /// <summary>
        /// Does nothing when the font scale factor or the scaled font size is not positive.
        /// </summary>
        public void LabelMarks(GraphicsContext g, RectangleF avoidRect) {
            var target = TargetElement;
            GraphInfo info = target.GetGraphInfo();
            if (info.FontScaleFactor > 0) {
                var marks = this.Hashmarks;
                float halfMarkLength = target.GetHashmarkLength();
                Color colorForMarks = target.GetHashmarkLabelColor();
                RectangleF avoidRect1 = RectangleFAdditions.NaN;
                RectangleF outerGraphRect = info.GraphScreenFrame;
                CommonFont hashmarkLabelFont = GraphGridlinesAndHashmarkStatics.GetHashmarkLabelFont(target);
                if (hashmarkLabelFont.GetPointSize() > 0) {
                    foreach (var markModel in marks) {
                        // Each label gets the previous call's result as avoidRect1, so a label
                        // overlapping the last drawn one is skipped; after a skip, the next label
                        // is checked against NaN instead. avoidRect is a second area, the same for
                        // every label.
                        avoidRect1 = markModel.LabelMark(g, halfMarkLength, colorForMarks, avoidRect1, avoidRect, outerGraphRect, hashmarkLabelFont);
                    }
                }
            }
        }

        /// <summary>
        /// Dispose pushes each model back onto HashmarkModel's shared pool, so the list is cleared
        /// and those models must not be used afterwards.
        /// </summary>
        public void Reset() {
            foreach (HashmarkModel model in Hashmarks) {
                model.Dispose();
            }
            Hashmarks.Clear();
        }

    }

}
