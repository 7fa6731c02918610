/*
 * Draws a one-variable function, a parametric or polar curve, or a true/false region of two
 * variables onto a GraphicsContext. For curves, GenerateIntervalModels fills the shared static
 * IntervalModels list with the starting intervals in reverse order, so IntervalModelIndex points
 * at the first one. Plot or PlotParametric then pops entries from that index downward. Each popped
 * entry goes through IntervalHandling, which draws it as a line, drops it or splits it, and a
 * split pushes both halves back with the left half on top. UpdateAllowedPoints caps how many pops
 * one starting interval and the whole plot may use, and StartPointValid carries pen continuity
 * between drawn segments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    /// <summary>
    /// An instance holds only its GraphInfo and pen state; the interval stack and its index are
    /// static, so every instance works on the same list.
    /// </summary>
    class FunctionPlotter
    {
        #region Settings / Configuration

        /// <summary>
        /// The proportion of the screen that dy should be to avoid another subdivision.
        /// </summary>
        public static Single MinSubdivideDYProportion = 0.03f;

        public GraphInfo GraphInfo { get; set; }

        TimeSpan durationOfPreviousGraphPlot { get; set; }

        Single dxOfPreviousPlot { get; set; }

        #endregion

        #region State

        /// <summary>
        /// Used to "remember" the last line drawn so that specifying a
        /// bogus point does not cause a disconnect.
        /// 
        /// False means we need to specify first point.
        /// </summary>
        public Boolean StartPointValid { get; set; }

        /// <summary>
        /// Reusable stack of interval entries that Setup overwrites in place; nothing is removed,
        /// so the list only grows to the deepest size any plot has needed.
        /// </summary>
        static List<PlotIntervalModel> IntervalModels = new List<PlotIntervalModel>();

        /// <summary>
        /// Index of the next entry to pop; -1 means the stack is empty, which ends the plotting
        /// loops.
        /// </summary>
        static Int32 IntervalModelIndex { get; set; }

        #endregion

        public static Int32 SkipCount = 0;

        /// <summary>
        /// The declared order matters: PlotIntervalParametric takes the numeric maximum of two
        /// results, so Skip outranks Divide and Divide outranks Plot.
        /// </summary>
        public enum IntervalHandlingEnum
        {
            Plot,
            Divide,
            Skip
        }

        /// <summary>
        /// Judges an interval from one axis's two screen values and its independent endpoints,
        /// checking in order: undefined endpoints, an interval at zero, an interval that can no
        /// longer be halved, undefined screen values, both ends past the same edge, and finally
        /// whether the screen span is already small enough.
        /// </summary>
        public IntervalHandlingEnum IntervalHandling(Single screenLeft, Single screenRight,
            Single screenDimension,
            double leftInput, double midInput, double rightInput,
            Single subdivideDelta)
        {
            // A NaN independent endpoint leaves nothing to evaluate, so the interval is dropped.
            if (
                 Double.IsNaN(leftInput) ||
                 Double.IsNaN(rightInput)
                 )
            {
                return IntervalHandlingEnum.Skip;
            }

            // When both endpoints are within 1e-100 of zero the interval is not split further, and
            // it is drawn only if both screen values are finite.
            var minEpsilon = 1e-100;
            if (Math.Abs(leftInput) < minEpsilon && Math.Abs(rightInput) < minEpsilon)
            {
                if (FloatAdditions.AllFinite(screenLeft, screenRight))
                {
                    return IntervalHandlingEnum.Plot;
                }

                return IntervalHandlingEnum.Skip;
            }

            // If the midpoint equals an endpoint, doubles can no longer separate the halves and
            // dividing would push the same interval forever, so it is drawn only when its span is
            // already under subdivideDelta. Example: for 1 and the next double above it, the
            // midpoint rounds to one of them.
            if (leftInput == midInput || rightInput == midInput)
            {
                if (Math.Abs(screenRight - screenLeft) < subdivideDelta)
                {
                    return IntervalHandlingEnum.Plot;
                }


                return IntervalHandlingEnum.Skip;
            }

            // With exactly one screen value NaN or infinite, the interval straddles the point
            // where the curve becomes undefined, so it is divided to close in on that point from
            // the finite side; with both undefined it is dropped.
            if (Single.IsNaN(screenLeft) || Single.IsInfinity(screenLeft))
            {
                if (Single.IsNaN(screenRight) || Single.IsInfinity(screenRight))
                {
                    return IntervalHandlingEnum.Skip;
                }
                else
                {
                    return IntervalHandlingEnum.Divide;
                }
            }
            else if (Single.IsNaN(screenRight) || Single.IsInfinity(screenRight))
            {
                return IntervalHandlingEnum.Divide;
            }

            // Both ends past the same edge, below 0 or beyond screenDimension, are dropped without
            // further splitting.
            if (screenLeft < 0 && screenRight < 0)
            {
                return IntervalHandlingEnum.Skip;
            }
            if (screenLeft > screenDimension && screenRight > screenDimension)
            {
                return IntervalHandlingEnum.Skip;
            }

            // Example: with a 500-unit height and the 0.03 proportion, subdivideDelta is 15, so
            // screen values 100 and 110 are drawn as one line while 100 and 130 are divided.
            if (Math.Abs(screenRight - screenLeft) < subdivideDelta)
            {
                return IntervalHandlingEnum.Plot;
            }

            if (leftInput == midInput || rightInput == midInput)
            {
                return IntervalHandlingEnum.Skip;
            }

            return IntervalHandlingEnum.Divide;
        }

        public FunctionPlotter(GraphInfo info)
        {
            this.GraphInfo = info;
            durationOfPreviousGraphPlot = TimeSpan.Zero;
        }

        /// <summary>
        /// Handles one popped entry for y = f(x); the caller has already lowered IntervalModelIndex
        /// past this entry.
        /// </summary>
        public void PlotInterval(PlotIntervalModel model,
            GraphicsContext g, Func<double, double> f,
            GraphInfo info,
            Single screenHeight,
            Single minScreenDYToSubdivide,
            Single dx)
        {
            // Fields are copied into locals first because, when called from Plot, Divide writes
            // the right half into the same slot this model came from.
            var independentA = model.IndependentStart;
            var independentB = model.IndependentEnd;
            var screenXLeft = model.ScreenXLeft;
            var screenXRight = model.ScreenXRight;
            var screenYLeft = model.ScreenYLeft;
            var screenYRight = model.ScreenYRight;

            var independentMid = (independentA + independentB) / 2;

            FunctionPlotter.IntervalHandlingEnum ihY = 
                IntervalHandling(screenYLeft, screenYRight,
                    screenHeight,
                    independentA, independentMid, independentB,
                    minScreenDYToSubdivide);

            switch (ihY)
            {
                case IntervalHandlingEnum.Divide:
                    {
                        // Only Divide evaluates f, once at the midpoint.
                        var screenXMid = info.ToScreenX(independentMid);
                        var dependentMid = f(independentMid);
                        var screenYMid = info.ToScreenY(dependentMid);

                        // Example: popped from slot 5, the index is already 4; the halves go to
                        // slots 6 (left) and 5 (right) and the index becomes 6, so the left half
                        // is handled next and the curve is drawn left to right.
                        var old = FunctionPlotter.IntervalModelIndex;
                        //We divide, one half going to left side, 
                        GrowIntervalModelsListTo(old + 3);
                        var left = IntervalModels[(old + 2)];
                        var right = IntervalModels[(old + 1)];

                        left.Setup(independentA, independentMid, screenXLeft, screenXMid, screenYLeft, screenYMid);
                        right.Setup(independentMid, independentB, screenXMid, screenXRight, screenYMid, screenYRight);

                        FunctionPlotter.IntervalModelIndex = old + 2;
                    }
                    break;
                case IntervalHandlingEnum.Plot:
                    // A move is issued only when the pen is not already at the left endpoint from
                    // the previous segment.
                    if (!StartPointValid)
                    {
                        g.MoveTo(screenXLeft, screenYLeft);
                    }
                    g.LineTo(screenXRight, screenYRight);

                    // Continuity is kept only when the right endpoint is visible; otherwise the
                    // next drawn segment starts with its own MoveTo.
                    if (info.XIsOnScreen(screenXRight) && info.YIsOnScreen(screenYRight))
                    {
                        StartPointValid = true;
                    }
                    else
                    {
                        StartPointValid = false;
                    }
                    break;
                // Dropping an interval breaks the line, so the next drawn segment starts fresh.
                case IntervalHandlingEnum.Skip:
                default:
                    StartPointValid = false;
                    break;
            }
        }

        /// <summary>
        /// Same stack handling as PlotInterval, but both axes come from functions of t, so each
        /// axis is judged separately against its own screen size and threshold.
        /// </summary>
        public void PlotIntervalParametric(PlotIntervalModel model,
            GraphicsContext g,
            Func<double, double> fX,
            Func<double, double> fY,
            GraphInfo info,
            Single screenWidth,
            Single screenHeight,
            Single minScreenDXToSubdivide,
            Single minScreenDYToSubdivide)
        {


            var independentA = model.IndependentStart;
            var independentB = model.IndependentEnd;
            var independentMid = (independentA + independentB) / 2;

            var screenXLeft = model.ScreenXLeft;
            var screenXRight = model.ScreenXRight;
            var screenYLeft = model.ScreenYLeft;
            var screenYRight = model.ScreenYRight;

            FunctionPlotter.IntervalHandlingEnum ihX = IntervalHandling(screenXLeft, screenXRight, screenWidth, 
                independentA, independentMid, independentB,
                minScreenDXToSubdivide);

            FunctionPlotter.IntervalHandlingEnum ihY = 
                IntervalHandling(screenYLeft, screenYRight, screenHeight,
                    independentA, independentMid, independentB,
                    minScreenDYToSubdivide);

            // Example: X says Plot (0) and Y says Divide (1), so the interval is divided; if
            // either says Skip (2), it is dropped.
            var max = (IntervalHandlingEnum)Math.Max((int)ihX, (int)ihY);

            var intervalModels = IntervalModels;

            switch (max)
            {
                case IntervalHandlingEnum.Divide:
                    {
                        // Grows the list to at least three past the current index so both target
                        // slots exist before they are indexed.
                        GrowIntervalModelsListTo(IntervalModelIndex + 3);
                        var dependentMidX = fX(independentMid);
                        var dependentMidY = fY(independentMid);
                        var screenXMid = info.ToScreenX(dependentMidX);
                        var screenYMid = info.ToScreenY(dependentMidY);

                        //We divide, one half going to left side, 
                        var left = intervalModels[(IntervalModelIndex + 2)];
                        var right = intervalModels[(IntervalModelIndex + 1)];

                        left.Setup(independentA, independentMid, screenXLeft, screenXMid, screenYLeft, screenYMid);
                        right.Setup(independentMid, independentB, screenXMid, screenXRight, screenYMid, screenYRight);

                        IntervalModelIndex += 2;
                    }
                    break;
                case IntervalHandlingEnum.Plot:
                    if (!StartPointValid)
                    {
                        g.MoveTo(screenXLeft, screenYLeft);
                    }
                    g.LineTo(screenXRight, screenYRight);

                    var xIsOnScreen = info.XIsOnScreen(screenXRight);
                    var yIsOnScreen = info.YIsOnScreen(screenYRight);
                    var keepGoing = xIsOnScreen && yIsOnScreen;

                    StartPointValid = keepGoing;
                    break;
                case IntervalHandlingEnum.Skip:
                default:
                    StartPointValid = false;
                    break;
            }

        }

        /// <summary>
        /// Appends fresh entries until the list holds at least width of them; existing entries are
        /// kept for reuse.
        /// </summary>
        static void GrowIntervalModelsListTo(Int32 width)
        {
            var intervalModels = IntervalModels;
            while (intervalModels.Count < width)
            {
                PlotIntervalModel piModel = new PlotIntervalModel();
                intervalModels.Add(piModel);
            }
        }

        /// <summary>
        /// Builds the starting intervals for y = f(x), one per dx of screen width, sampling f at
        /// each step and pairing each sample with the previous one.
        /// </summary>
        public void GenerateIntervalModels(Func<Double, Double> fY, Single dx)
        {
            var info = this.GraphInfo;
            var width = info.WidthOnScreen;
            // Pre-grows the list to one entry per whole unit of width, e.g. 401 entries for a
            // width of 400.5.
            var countAtLeast = (int)Math.Ceiling(width);
            var height = info.HeightOnScreen;

            //Add extra pieces
            GrowIntervalModelsListTo(countAtLeast);

            // The independent value advances by XStep for each screen unit, in step with screenX.
            var independentStep = info.XStep * dx;

            var independentValue = info.XMin;

            Single nanPreviousScreenY = Single.NaN;

            var independentValueInitial = Double.NaN;
            var screenXInitial = Single.NaN;

            // Counts steps with the same repeated float addition as the loop below, so the count
            // matches the intervals that loop writes. Example: width 10 and dx 2.5 give 4 (0, 2.5,
            // 5, 7.5).
            Int32 ourGenerationCount = 0;
            Single testScreenX;
            for (testScreenX = 0; testScreenX < width; testScreenX += dx)
            {
                ourGenerationCount++;
            }
            var intervalModelIndex = ourGenerationCount;

            Single screenX = 0;
            // Runs one sample past the count so the last interval reaches the right edge; the
            // first sample only seeds the previous values. In the example, samples at 0, 2.5, 5,
            // 7.5 and 10 fill slots 3, 2, 1 and 0, with the leftmost interval in slot 3.
            for (screenX = 0; screenX < width + dx; screenX += dx)
            {
                var dependentValue = fY(independentValue);
                var screenValueY = info.ToScreenY(dependentValue);

                if (screenX > 0)
                {
                    IntervalModels[intervalModelIndex].Setup(independentValueInitial, independentValue, screenXInitial, screenX, nanPreviousScreenY, screenValueY);
                }


                independentValueInitial = independentValue;
                screenXInitial = screenX;
                nanPreviousScreenY = screenValueY;

                independentValue += independentStep;
                --intervalModelIndex;
            }

            // The top of the stack is the leftmost interval, slot 3 in the example.
            FunctionPlotter.IntervalModelIndex = ourGenerationCount - 1;
        }

        /// <summary>
        /// Builds the starting intervals for a curve in t from tStart toward tEnd in steps of dt,
        /// each holding the screen point of both ends.
        /// </summary>
        public void GenerateIntervalModels(Double tStart, Double tEnd, Double dt, Func<Double, Double> fX, Func<Double, Double> fY)
        {
            var originalSign = Math.Sign(dt);

            var tCurrent = tStart;

            var count = 0;
            var tLast = tCurrent;
            // Steps while t is still short of tEnd in the direction of dt; a zero dt takes no
            // steps.
            while (originalSign != 0 && Math.Sign(tEnd - tCurrent) == originalSign)
            {
                tLast = tCurrent;
                tCurrent += dt;
                count++;
            }

            // After overshooting, the count keeps whichever of the last two t values lies nearer
            // tEnd. Example: tStart 0, tEnd 1, dt 0.3 stop at 1.2 with count 4; 0.9 is nearer 1,
            // so count becomes 3 and the curve ends at t = 0.9.
            var distanceLast = tCurrent - tEnd;

            if (Math.Abs(tLast - tEnd) < Math.Abs(distanceLast))
            {
                count--;
                tCurrent = tLast;
            }

            GrowIntervalModelsListTo(count);

            var intervalModelIndex = count;
            tCurrent = tStart;

            Single nanPreviousScreenX = Single.NaN;
            Single nanPreviousScreenY = Single.NaN;
            var tLastLast = Double.NaN;
            var intervalModelsCount = IntervalModels.Count;
            // Samples count + 1 values of t; the first, at slot count, has no predecessor, is
            // written only if that slot exists, and lies above the starting index so it is never
            // popped. In the example, slots 2, 1 and 0 get [0, 0.3], [0.3, 0.6] and [0.6, 0.9].
            while (intervalModelIndex >= 0)
            {

                double dependentX = fX(tCurrent);
                double dependentY = fY(tCurrent);
                var screenX = this.GraphInfo.ToScreenX(dependentX);
                var screenY = this.GraphInfo.ToScreenY(dependentY);
                if (intervalModelIndex < intervalModelsCount)
                {
                    IntervalModels[intervalModelIndex].Setup(tLastLast, tCurrent, nanPreviousScreenX, screenX, nanPreviousScreenY, screenY);
                }

                tLastLast = tCurrent;
                tCurrent += dt;
                nanPreviousScreenX = screenX;
                nanPreviousScreenY = screenY;
                --intervalModelIndex;
            }

            FunctionPlotter.IntervalModelIndex = count - 1;
        }

        /// <summary>
        /// Called once per pop with the index just below the popped entry. minIntervalModelIndex
        /// marks the next starting interval; pops that stay at or above it belong to the current
        /// starting interval's subdivisions and are counted in pointsUsedThisInterval.
        /// </summary>
        private void UpdateAllowedPoints(ref Int32 intervalModelIndex, 
            ref Int32 pointsUsedThisInterval, 
            ref Int32 totalUsedPoints, 
            ref Int32 minIntervalModelIndex, 
            ref Int32 maxAllowedPointsPerInterval)
        {
            var IMI = intervalModelIndex;

            var shouldSetup = false;

            pointsUsedThisInterval++;

            // Falling below the mark means the previous starting interval is finished, so its
            // count is added to the total and the mark moves down.
            if (IMI < minIntervalModelIndex)
            {
                shouldSetup = true;
            }
            else if (pointsUsedThisInterval >= maxAllowedPointsPerInterval)
            {
                // Too many pops for one starting interval: every pending entry at or above the
                // mark is abandoned by moving the shared index just below it, and the pen is
                // lifted so no line joins across the gap.
                shouldSetup = true;

                IMI = minIntervalModelIndex - 1;
                IntervalModelIndex = IMI;
                StartPointValid = false;
            }

            if (shouldSetup == true)
            {
                totalUsedPoints += pointsUsedThisInterval;

                //a nice result would be to use 1 point, but we cannot always achieve this.
                //We need to be able to cut people off at some point.
                if (totalUsedPoints > 10000)
                {
                    // Example: once more than 25000 points have been used in total, each later
                    // starting interval may use at most 100 pops; past 40000 the limit is 20.
                    maxAllowedPointsPerInterval = 200;
                    if (totalUsedPoints > 20000)
                    {
                        maxAllowedPointsPerInterval = 100;
                        if (totalUsedPoints > 30000)
                        {
                            maxAllowedPointsPerInterval = 50;
                            if (totalUsedPoints > 40000)
                            {
                                maxAllowedPointsPerInterval = 20;
                            }
                        }
                    }
                }

                // The mark becomes the current index, so the next starting interval is recognized
                // when pops drop below it.
                minIntervalModelIndex = IMI;

                pointsUsedThisInterval = 0;
            }
        }

        /// <summary>
        /// Draws y = f(x) across the screen width, sampling every dx screen units and refining
        /// wherever one interval's vertical span reaches MinSubdivideDYProportion of the screen
        /// height.
        /// </summary>
        public void Plot(GraphicsContext g, Func<Double, Double> f, Single dx)
        {
            //Must reset here, rather than in plot interval!
            StartPointValid = false;

            GenerateIntervalModels(f, dx);

            var intervalModels = IntervalModels;

            var info = this.GraphInfo;
            var height = info.HeightOnScreen;
            var minScreenDYProportion = MinSubdivideDYProportion;
            var minScreenDYToSubdivide = height * minScreenDYProportion;

            Int32 totalUsedPoints = 0;
            Int32 pointsUsedThisInterval = 0;
            // The starting top index marks the first starting interval for the point budget.
            var minIntervalModelIndex = IntervalModelIndex;
            //max points in one pass, to one interval model.
            Int32 maxAllowedPointsPerInterval = 1000;

            // Each pass pops one entry; the index is lowered before PlotInterval so a Divide
            // pushes its halves above the remaining entries.
            while (IntervalModelIndex > -1)
            {
                var ourIntervalModelIndex = IntervalModelIndex;
                var model = intervalModels[IntervalModelIndex];

                ourIntervalModelIndex--;
                IntervalModelIndex = ourIntervalModelIndex;
                PlotInterval(model, g, f, info, height, minScreenDYToSubdivide, dx);


                UpdateAllowedPoints(ref ourIntervalModelIndex, ref
                 pointsUsedThisInterval, ref totalUsedPoints, ref minIntervalModelIndex,
                 ref maxAllowedPointsPerInterval);
            }

            // Lines are only queued while intervals are handled; the path is stroked once at the
            // end.
            g.DrawPath();
        }

        /// <summary>
        /// Draws the curve (funcX(t), funcY(t)) from startT toward endT in pieces equal steps,
        /// preparing the context with the line style first.
        /// </summary>
        public void PlotParametric(GraphicsContext g, Func<Double, Double> funcX, Func<Double, Double> funcY, Double startT, Double endT, Int32 pieces, LineStyle style)
        {
            style.PrepareGraphicsContext(g, null);

            //Must reset here, rather than in plot interval!
            StartPointValid = false;


            var dt = (endT - startT) / pieces;

            GenerateIntervalModels(startT, endT, dt, funcX, funcY);


            var intervalModels = IntervalModels;
            var info = this.GraphInfo;

            Int32 maxAllowedPointsPerInterval = 1000;
            {

                // One proportion sets both thresholds. Example: a 400 by 300 screen with 0.03
                // gives 12 units horizontally and 9 vertically.
                var minScreenDXProportion = MinSubdivideDYProportion;
                var width = info.WidthOnScreen;
                var height = info.HeightOnScreen;
                var minScreenDXToSubdivide = width * minScreenDXProportion;
                var minScreenDYToSubdivide = height * minScreenDXProportion;

                Int32 totalUsedPoints = 0;
                Int32 pointsUsedThisInterval = 0;
                var minIntervalModelIndex = IntervalModelIndex;

                while (IntervalModelIndex > -1)
                {
                    var ourIntervalModelIndex = IntervalModelIndex;
                    var model = intervalModels[IntervalModelIndex];

                    ourIntervalModelIndex--;
                    IntervalModelIndex = ourIntervalModelIndex;
                    PlotIntervalParametric(model, g, funcX, funcY, info, width, height, minScreenDXToSubdivide, minScreenDYToSubdivide);


                    UpdateAllowedPoints(ref ourIntervalModelIndex, ref
                     pointsUsedThisInterval, ref totalUsedPoints, ref minIntervalModelIndex,
                     ref maxAllowedPointsPerInterval);
                }

                g.DrawPath();
            }
        }

        /// <summary>
        /// Turns r(theta) into x = r cos theta and y = r sin theta, with the Cos and Sin objects
        /// evaluated through getModel, and plots that as a parametric curve in theta.
        /// </summary>
        public void PlotPolar(GraphicsContext g, Func<Double, Double> r, Double startTheta, Double endTheta, Int32 pieces, LineStyle style, IGetWindowModel getModel)
        {
            var cos = new Cos();
            var sin = new Sin();

            Func<Double, Double> x = (theta) => 
                r(theta) * cos.GetCos(theta, getModel);
            
            Func<Double, Double> y = (theta) =>
                r(theta) * sin.GetSin(theta, getModel);

            PlotParametric(g, x, y, startTheta, endTheta, pieces, style);
        }

        /// <summary>
        /// Shades every cell where f(x, y) is true, scanning rows of pixelSquareSide from YMax
        /// downward and columns from XMin, and drawing each run of true cells in a row as one
        /// horizontal line whose stroke width equals the cell size.
        /// </summary>
        public void PlotBoolean(GraphicsContext g, 
            Func<Double, Double, Boolean> f, 
            Int32 pixelSquareSide,
            Color color,
            GraphBackgroundType bgType)
        {
            var info = this.GraphInfo;

            g.SetStrokeWidth(pixelSquareSide);
            g.SetColor(color);

            // Screen blending on black and multiply otherwise keep shading visible on either
            // background.
            var blendMode = bgType == GraphBackgroundType.Black ? BlendMode.Screen : BlendMode.Multiply;

            g.SetBlendMode(blendMode);

            var width = info.WidthOnScreen;
            var height = info.HeightOnScreen;

            var independentXStep = info.XStep * pixelSquareSide;
            var independentYStep = info.YStep * pixelSquareSide;

            var independentY = info.YMax;

            //Do line-by-line, for each line do horizontal line when start and end known.

            for (var screenY = 0f; screenY < height; screenY += pixelSquareSide)
            {
                var independentX = info.XMin;
                var lastWasValidX = false;
                var validValue = Single.NaN;
                for (Single screenX = 0; screenX < width; screenX += pixelSquareSide)
                {
                    var newValue = f(independentX, independentY);
                    // A run ends at the first false cell, and the line stops at that cell's left
                    // edge. Example: with 4-unit cells true at 0 and 4 and false at 8, the line
                    // goes from 0 to 8.
                    if (lastWasValidX)
                    {
                        if (!newValue)
                        {
                            g.DrawLine(validValue, screenY, screenX, screenY);
                            lastWasValidX = false;
                        }
                    }

                    if (!lastWasValidX)
                    {
                        if (newValue)
                        {
                            lastWasValidX = true;
                            validValue = screenX;
                        }
                    }

                    independentX += independentXStep;

                }
                // A run still open at the end of the row is extended to the full width.
                if (lastWasValidX)
                {
                    g.DrawLine(validValue, screenY, width, screenY);
                }


                independentY -= independentYStep;
            }

            g.DrawPath();
            // Blending is reset so later drawing on the same context is unaffected.
            g.SetBlendMode(BlendMode.None);
        }


    }

}
