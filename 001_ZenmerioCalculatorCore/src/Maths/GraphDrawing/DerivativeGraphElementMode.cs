/*
 * Selects the derivative display for a graph: the constructor builds the derivative extras drawer
 * from the equation and x and installs move-and-zoom touch handling. Setting this mode keeps the
 * existing scale adjustment.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    class DerivativeGraphElementMode : GraphElementMode
    {
        public DerivativeGraphElementMode(UserEquation equation, double x)
        {
            Equation = equation;
            X = x;
            // The drawer is built only here, so later assignments to Equation or X do not rebuild
            // it.
            ExtrasDrawer = GraphDrawExtras.Derivative(equation, x);
            _TouchHandler = GraphTouchHandlers.MoveAndZoom();
        }
        public IGraphDrawExtra ExtrasDrawer { get; set; }
        public UserEquation Equation { get; set; }
        public double X { get; set; }

        public override IGraphDrawExtra GetExtrasDrawer()
        {
            return ExtrasDrawer;
        }

        public override bool ShouldClearScaleAdjustmentOnSet()
        {
            return false;
        }

        public override GraphElementModeType ModeType => GraphElementModeType.Derivative;
    }
}
