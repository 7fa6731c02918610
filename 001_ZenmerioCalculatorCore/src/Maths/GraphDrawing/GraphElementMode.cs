/*
 * Defines the modes a graph element can be in. Each mode supplies a touch handler, an extras
 * drawer (empty unless overridden), whether setting it clears the scale adjustment (true unless
 * overridden) and a ModeType. The extension methods decide label behavior during drawing and
 * dragging from ModeType alone. GraphElementModes builds the concrete modes.
 */
using Zenmerio.Calculator.Core.Expressions.User;
using System;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public abstract class GraphElementMode
    {
        /// <summary>
        /// Assigned by subclass constructors; if a subclass does not assign it, GetTouchHandler
        /// returns null.
        /// </summary>
        protected IGraphTouchHandler _TouchHandler { get; set; }
        public IGraphTouchHandler GetTouchHandler()
        {
            return _TouchHandler;
        }
        public virtual IGraphDrawExtra GetExtrasDrawer()
        {
            return GraphDrawExtras.Empty;
        }
        public virtual bool ShouldClearScaleAdjustmentOnSet()
        {
            return true;
        }

        public abstract GraphElementModeType ModeType { get; }
    }

    public static class GraphElementModeAdditions
    {
        internal static bool ShouldDrawLabelsAfterGraphDraw(this GraphElementMode mode)
        {
            return mode.ModeType.ShouldDrawLabelsAfterGraphDraw();
        }

        internal static bool ShouldRecalculateLabelsDuringDrag(this GraphElementMode mode)
        {
            return mode.ModeType.ShouldRecalculateLabelsDuringDrag();
        }
    }

    static class GraphElementModes
    {
        public static GraphElementMode Trace(Func<double, double> search, Action<ITraceableGraphElement, double> handle)
        {
            return new TraceGraphElementMode(search, handle);
        }

        /// <summary>
        /// The default handler moves the element's trace line to the x it receives.
        /// </summary>
        public static GraphElementMode Trace(Func<double, double> search)
        {
            return Trace(search, (gr, x) => { gr.SetupTraceLine(x); });
        }

        /// <summary>
        /// A single shared instance, so every element in default mode holds the same object.
        /// </summary>
        public static GraphElementMode Default { get; } = new DefaultGraphElementMode();

        public static GraphElementMode Derivative(UserEquation equation, double x)
        {
            return new DerivativeGraphElementMode(equation, x);
        }

        public static GraphElementMode DefiniteIntegral(UserEquation equation, Color color, double lowerBound, double upperBound)
        {
            return new DefiniteIntegralGraphElementMode(equation, color, lowerBound, upperBound);
        }
    }

    public static class GraphElementModeTypeAdditions {
        /// <summary>
        /// Trace mode shows its own labels (the traced values), set as the trace line moves, so
        /// the equation labels are not put back after the graph. The definite integral extra
        /// inserts its labels among the equations' while drawing, so they are drawn after the
        /// graph. Unlisted values give false.
        /// </summary>
        public static bool ShouldDrawLabelsAfterGraphDraw(this GraphElementModeType mode)
        {
            switch (mode) {
                case GraphElementModeType.Default:
                case GraphElementModeType.DefiniteIntegral:
                case GraphElementModeType.Derivative:
                    return true;
                case GraphElementModeType.Trace:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only Trace keeps its labels fixed while dragging; every other value, unlisted ones
        /// included, recalculates them.
        /// </summary>
        public static bool ShouldRecalculateLabelsDuringDrag(this GraphElementModeType mode)
        {
            switch (mode) {
                case GraphElementModeType.Trace:
                    return false;
                case GraphElementModeType.Default:
                case GraphElementModeType.Derivative:
                case GraphElementModeType.DefiniteIntegral:
                default:
                    return true;
            }
        }
    }

    class DefaultGraphElementMode : GraphElementMode
    {
        /// <summary>
        /// Default mode adds only move-and-zoom handling and keeps the base empty extras drawer and
        /// scale-clearing behavior.
        /// </summary>
        public DefaultGraphElementMode()
        {
            _TouchHandler = GraphTouchHandlers.MoveAndZoom();
        }

        public override GraphElementModeType ModeType => GraphElementModeType.Default;
    }
}
