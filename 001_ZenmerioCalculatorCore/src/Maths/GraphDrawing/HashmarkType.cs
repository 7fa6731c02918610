/*
 * Hashmark style, default or trig, passed to GridlinesPerHashmark.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public enum HashmarkType
    {
        Default,
        Trig
    }
}
