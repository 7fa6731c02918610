using Zenmerio.Calculator.Core.Functions.Visiting.Internal;
using Zenmerio.Calculator.Core.Functions.Visiting.Internal.ComplexTo;
using Zenmerio.Calculator.Core.Functions.Visiting.Internal.FloattingPointTo;
using Zenmerio.Calculator.Core.Maths.Equations;
using Zenmerio.Calculator.Core.Plist.Actions.GraphDrawingActions;
using Zenmerio.Calculator.Core.Translation;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;
using AntlrPlayground;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    /// <summary>
    /// Chooses how a user equation is evaluated: plainly, as a sum, or by one of three numeric
    /// integration rules.
    /// </summary>
    public enum UserEquationFunctionType
    {
        Plain,
        Summation,
        RiemannSum,
        Trapezoid,
        Simpson
    }
}
