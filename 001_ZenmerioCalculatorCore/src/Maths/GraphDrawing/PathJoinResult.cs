using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Maths.Functions;
using Zenmerio.Calculator.Core.Plist.Actions.Exceptions;
using AntlrPlayground;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    /// <summary>
    /// Failed means the segment was not joined; MadeLoop means joining closed the path.
    /// </summary>
    public enum PathJoinResult
    {
        Failed,
        JoinedToPath,
        MadeLoop
    }
}
