/*
 * Holds one interval of the independent variable with the screen coordinates of both ends, as a
 * reusable entry that the plotter's interval stack overwrites through Setup.
 */
using System;

using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    internal class PlotIntervalModel
    {

        public Double IndependentStart { get; set; }

        public Double IndependentEnd { get; set; }

        public Single ScreenXLeft { get; set; }

        public Single ScreenXRight { get; set; }

        public Single ScreenYLeft { get; set; }

        public Single ScreenYRight { get; set; }

        public void Setup(Double independentStart, Double independentEnd, Single screenXLeft, Single screenXRight, Single screenYLeft, Single screenYRight)
        {
            // An empty or reversed interval only trips a debug breakpoint, and the values are
            // stored anyway; a NaN start passes because the comparison is false.
            if (independentEnd <= independentStart)
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
            }

            IndependentStart = independentStart;
            IndependentEnd = independentEnd;

            ScreenXLeft = screenXLeft;
            ScreenXRight = screenXRight;
            ScreenYLeft = screenYLeft;
            ScreenYRight = screenYRight;
        }
    }

}
