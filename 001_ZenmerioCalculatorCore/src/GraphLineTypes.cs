using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Switches between drawn and gap segments every Pixels screen pixels. State carries across
    /// calls, so Reset must be called before each new path.
    /// </summary>
    internal class DashedLine : GraphLineType
    {
        public float Pixels { get; set; }

        public bool On { get; set; }

        public float PixelsUsed { get; set; }

        public DashedLine(float pixels)
        {
            Pixels = pixels;
            Reset();
        }

        /// <summary>
        /// Tells the line type to start over, begin 'first' drawing.
        /// </summary>
        public override void Reset()
        {
            On = true;
            PixelsUsed = 0;
        }

        /// <summary>
        /// Returns true if the line should currently be drawn, false if not.
        /// </summary>
        public override bool ShouldDraw(PointF p1, PointF p2)
        {
            bool output = On;
            var distance = PointFAdditions.Distance(p1, p2);
            var newValue = PixelsUsed + distance;
            // The segment that crosses the threshold keeps the old state. The toggle applies from
            // the next segment on, and the leftover distance is dropped.
            if (newValue < Pixels)
            {
                PixelsUsed = newValue;
            }
            else
            {
                On = !On;
                PixelsUsed = 0;
            }
            return output;
        }

        public override IEnumerable<NonemptyPath> PathsForPlot(CoordSpacePlot plot)
        {
            var result = plot.MergedPaths(plot.DefaultErrorTolerance);
            return result;
        }
    }

    /// <summary>
    /// Represents a style of line that can be used in drawing.
    /// Some styles, such as dashed lines, will involve stateful
    /// information used to determine how to draw.
    /// </summary>
    public abstract class GraphLineType : IReset
    {
        /// <summary>
        /// Tells the line type to start over, begin 'first' drawing.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Returns true if the line should currently be drawn, false if not.
        /// </summary>
        public abstract bool ShouldDraw(PointF p1, PointF p2);

        public abstract IEnumerable<NonemptyPath> PathsForPlot(CoordSpacePlot plot);
    }

    /// <summary>
    /// Groups some GraphLineType constants.
    /// </summary>
    internal static class GraphLineTypes
    {
        /// <summary>
        /// Created once in the static constructor and shared by everyone. The solid style has no
        /// state.
        /// </summary>
        public static GraphLineType Solid { get; }

        /// <summary>
        /// One DashedLine instance shared by every caller, so its On and PixelsUsed state is shared
        /// too. Reset it before drawing each path.
        /// </summary>
        public static GraphLineType DefaultDashed;

        public static GraphLineType Dashed(float pixels)
        {
            return new DashedLine(pixels);
        }

        static GraphLineTypes()
        {
            Solid = new SolidLine();
            // The dash length is converted from centimetres to pixels using the main screen at
            // type initialisation.
            DefaultDashed = Dashed(ScreenAdditions.ScreenCM(Screen.MainScreen, GraphMode.BoundaryLineAndDashInCM, true));
        }
    }

    /// <summary>
    /// Draws a full line without dashing.
    /// </summary>
    internal class SolidLine : GraphLineType
    {
        public SolidLine()
        {
        }

        /// <summary>
        /// Tells the line type to start over, begin 'first' drawing.
        /// </summary>
        public override void Reset()
        {
        }

        public override bool ShouldDraw(PointF p1, PointF p2)
        {
            return true;
        }

        public override IEnumerable<NonemptyPath> PathsForPlot(CoordSpacePlot plot)
        {
            var result = plot.PlotPoints;
            return result;
        }
    }

    /// <summary>
    /// Contains helper functions for drawing graphs of inequalities.
    /// </summary>
    internal static class InequalityBoundaryHelper
    {
        /// <summary>
        /// Open boundaries are drawn dashed and closed ones solid. Any non-boolean continuity
        /// returns null.
        /// </summary>
        public static GraphLineType InequalityBoundaryLineType(ContinuityType continuity)
        {
            switch (continuity)
            {
                case ContinuityType.BooleanOpen:
                    return GraphLineTypes.DefaultDashed; //Dashed line for open inequality boundary drawing.
                case ContinuityType.BooleanClosed:
                    return GraphLineTypes.Solid; //Solid line for closed inequality boundary drawing.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns an implicit function g(x, y) whose zero set is the inequality's boundary.
        /// Returns null if the expression fails to evaluate.
        /// </summary>
        public static Func<double, double, double> BoundaryImplicitFunction(IGetWindowModel getStore, UserEquation inequality, XYEvaluationParameter parameter)
        {
            var expression = inequality.Expression.InequalityToSubtraction(); //If it is a universal inequality, make it subtract things.
            var innerFunction = ExpressionEvaluator.EvaluateFunctionExpressionGeneric(expression, EvaluationContexts.NullCSharpNull(getStore), ExpressionStringHandlings.TryLex);
            if (innerFunction == null)
            {
                return null;
            }
            // The closure mutates the shared parameter on every call, so calls must not overlap.
            return (x, y) =>
            {
                parameter.Setup(x, y);
                var evalResult = innerFunction(parameter);
                var result = evalResult.DoublePayload;
                return result;
            };
        }
    }

}
