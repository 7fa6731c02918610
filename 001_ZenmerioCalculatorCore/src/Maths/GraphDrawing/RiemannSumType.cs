/*
 * Where each Riemann rectangle takes its height: left edge, right edge or midpoint.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Commands.Calculator;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public enum RiemannSumType
    {
        Left,
        Right,
        Midpoint
    }
}
