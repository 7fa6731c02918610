/*
 * Mode of a graph element: default display or one of six analysis tools, such as trace or roots.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public enum GraphElementModeType
    {
        Default,
        DefiniteIntegral,
        Derivative,
        MinMax,
        Trace,
        Roots,
        Intersections
    }
}
