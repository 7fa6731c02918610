/*
 * Holds fields for the graph trace element: the dot radius constant DotRadiusInchLength (0.035)
 * and its list of circle models.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public partial class GraphTraceElement
    {
        const float DotRadiusInchLength = 0.035f;
        List<GraphTraceElementCircleModel> _Circles;
    }
}
