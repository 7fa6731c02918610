/*
 * Sets up a graph element and switches it into definite-integral or derivative drawing modes.
 * Create builds a GraphElement whose equation selector is DefaultEquationsToGraph, which picks
 * equations by the element's equations-tab expression type. Both setup methods act only on finite
 * input, an element in function mode, and a first equation that is on and valid; in any other case
 * nothing changes. The integral setup can refit the view around the bounds, and the derivative
 * setup installs temporary settings and recentres the view on the point. GraphDrawExtras supplies
 * the extra drawing objects for these modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Maths.GraphDrawing.Extras;
using Zenmerio.Calculator.Core.Maths.ScaleAdjustment;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    static class GraphElements
    {
        /// <summary>
        /// Uses the expression type of the element's current equations-tab mode to choose its
        /// equations; Create passes this method to each new element.
        /// </summary>
        public static List<UserEquation> DefaultEquationsToGraph(GraphElement element)
        {
            var type = element.MyEquationsTabMode.ExpressionType;

            return element.EquationsForExpressionType(type);
        }

        public static GraphElement Create(IElement parent, Func<GraphSettings> gs,
            GraphInfo info, IGetWindowModel getStore, IHandleGraphImage handler,
            Dictionary<UserEquation, CoordSpacePlot> cachePlots = null,
            double maxHashmarks = 7.5, bool optionsButton = true)
        {
            Func<GraphElement, List<UserEquation>> eqnH = DefaultEquationsToGraph;

            // The defaults of 7.5 for maxHashmarks and true for optionsButton, and a null plot
            // cache, go to the element unchanged.
            return new GraphElement(parent, gs, info, getStore, eqnH,
                handler, cachePlots, maxHashmarks, optionsButton);
        }

        /// <summary>
        /// Modes are compared by encoding, not by reference. A null element gives false, so callers
        /// can pass the result of GetGraphElement straight in.
        /// </summary>
        private static bool IsInFunctionMode(this GraphElement ge)
        {
            bool isInFunctionMode = false;

            if (ge != null)
            {
                if ((ge.MyEquationsTabMode.GetEncoding()
                    == EquationsTabModes.Function.GetEncoding()))
                {
                    isInFunctionMode = true;
                }
            }

            return isInFunctionMode;
        }

        /// <summary>
        /// The bounds may come in either order, because min and max are sorted below. Equal bounds
        /// leave the mode unchanged.
        /// </summary>
        public static void SetupForDefiniteIntegrals(GraphScreenContext gContext,
            double fromX, double toX)
        {
            if (DoubleAdditions.IsFinite(fromX) && DoubleAdditions.IsFinite(toX))
            {
                var gElement = gContext.GetGraphElement();

                if (IsInFunctionMode(gElement))
                {
                    var equations = gElement.EquationsToGraph(gElement);
                    var equation = equations
                        .FirstOrDefault(eqn => eqn.IsOnAndValid());

                    if (equation != null)
                    {
                        var gInfo = gElement.GraphInfo;
                        var minX = Math.Min(fromX, toX);
                        var maxX = Math.Max(fromX, toX);
                        var adjMode = gElement.GetGraphSettings().AdjustmentMode;

                        if (maxX > minX)
                        {
                            // The equation's position in the list selects its colour, so the
                            // integral is drawn in the colour assigned to that slot.
                            var eqnArrIndex = equations.IndexOf(equation);
                            var eqnColor = UserExpressionStore.UserEquationColor
                                (gContext, eqnArrIndex);
                            gElement.SetMode(GraphElementModes.DefiniteIntegral
                                (equation, eqnColor, fromX, toX), true);

                            // The view is refitted only when the adjustment mode does not tie the
                            // y scale to the x scale.
                            if (!adjMode.SameScaleXAndY())
                            {
                                //set x range to fit integral
                                var intRange = maxX - minX;
                                // A margin of a tenth of the width goes on each side. For example,
                                // bounds 2 and 7 give a range of 5 and an x view from 1.5 to 7.5.
                                gInfo.SetXMinWithMinimalCheck(minX - intRange / 10);
                                gInfo.SetXMaxWithMinimalCheck(maxX + intRange / 10);
                                adjMode.AdjustForSameScale(gInfo);

                                //now try to rescale y range to be nicer
                                var yRange = gInfo.YMax - gInfo.YMin;
                                // If the view lies almost all above zero, it is shifted so that
                                // zero sits a fifteenth of the height from the bottom, with the
                                // height kept. For example, y from 0 to 30 gives low = 2, so YMin
                                // becomes -2 and YMax 28. The else branch mirrors this: y from -30
                                // to 0 becomes -28 to 2.
                                var low = yRange / 15;
                                if (gInfo.YMin > -low)
                                {
                                    gInfo.SetYMaxWithMinimalCheck(yRange - low);
                                    gInfo.SetYMinWithMinimalCheck(-low);
                                }
                                else if (gInfo.YMax < low)
                                {
                                    gInfo.SetYMinWithMinimalCheck(low - yRange);
                                    gInfo.SetYMaxWithMinimalCheck(low);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the first valid equation at the given x. When the result is finite, it
        /// installs a settings override that keeps the point on screen and places the point at the
        /// centre of the view.
        /// </summary>
        public static void SetupForDerivatives(GraphScreenContext gContext,
            double derivativeAtX)
        {
            if (DoubleAdditions.IsFinite(derivativeAtX))
            {
                var gElement = gContext.GetGraphElement();

                if (IsInFunctionMode(gElement))
                {
                    var par = EvaluationParameters.NonChecking();
                    par.Setup(derivativeAtX);
                    var equation = gElement.EquationsToGraph(gElement)
                        .FirstOrDefault(eqn => eqn.IsOnAndValid());

                    if (equation != null)
                    {
                        var derivativeAtY = equation.Evaluate(gElement, par);

                        if (DoubleAdditions.IsFinite(derivativeAtY))
                        {
                            //use temporary graph settings override.
                            var gSettings = new GraphSettings
                                (gElement.GetGraphSettingsViaWM());
                            gSettings.PushTemporaryScaleAdjustmentMode(
                                ScaleAdjustmentModes.KeepPointOnScreen
                                    (derivativeAtX, derivativeAtY));
                            gSettings.TrigHashmarks = false;
                            gContext.SetGraphSettingsOverride(gSettings);

                            //also set a temporary graph info override.
                            var info = gElement.GraphInfo;
                            // The current x width is kept but centred on the point, and y starts
                            // at ±0.1 around it before the y max is adjusted for the new mode. For
                            // example, a view from -10 to 10 at the point (3, 9) gives x from -7
                            // to 13 and y from 8.9 to 9.1.
                            var xHalfRange = (info.XMax - info.XMin) / 2;
                            var gInfo = new GraphInfo(info.WidthOnScreen,
                                info.HeightOnScreen, derivativeAtX - xHalfRange,
                                derivativeAtX + xHalfRange, derivativeAtY - 0.1,
                                derivativeAtY + 0.1);
                            // The recentred bounds are written into the element's own GraphInfo,
                            // which is then given to the override settings.
                            info.CopyPropertiesFromGraphInfo(gInfo);
                            info.AdjustMaxYForSameScale(gSettings.AdjustmentMode);
                            gSettings.GraphInfo = info;

                            //set element graph mode.
                            gElement.SetMode(GraphElementModes.Derivative
                                (equation, derivativeAtX), true);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Factories for the extra drawing objects that graph modes use. Empty is a single instance
    /// created once and returned on every access.
    /// </summary>
    static class GraphDrawExtras
    {
        public static IGraphDrawExtra Derivative(UserEquation equation,
            double x)
        {
            return new DerivativeGraphDrawExtra(equation, x);
        }

        public static DefiniteIntegralGraphDrawExtra DefiniteIntegral(
            UserEquation equation, System.Drawing.Color color, double fromX, double toX)
        {
            return new DefiniteIntegralGraphDrawExtra(equation, color, fromX,
                toX);
        }

        public static IGraphDrawExtra Empty { get; } = new EmptyGraphDrawExtra();
    }
}
