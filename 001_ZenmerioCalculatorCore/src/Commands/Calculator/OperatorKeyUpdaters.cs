/*
 * Holds one shared instance of each operator key updater: the no-op one and the programming one.
 */
using Zenmerio.Calculator.Core.Commands.Calculator.OperatorKeyUpdating;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal static class OperatorKeyUpdaters
    {
        public static OperatorKeyUpdater None { get; } = new None();

        public static OperatorKeyUpdater Programming { get; } = new Programming();
    }
}
