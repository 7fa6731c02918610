/*
 * Result of joining path pieces: failure, joined to a path, or closed a loop.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public enum PathJoinResult
    {
        Failed,
        JoinedToPath,
        MadeLoop
    }
}
