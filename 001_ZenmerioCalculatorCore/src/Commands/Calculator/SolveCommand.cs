/*
 * Asks a solve-capable context to solve when run for real.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class SolveCommand : CommandBase<ISolveContext>
    {
        public SolveCommand() { }

        /// <summary>
        /// Dry runs succeed without solving; every real run passes true to Solve, and the undo
        /// handling is a snapshot.
        /// </summary>
        public override bool DoExecute(ISolveContext context, object data, bool really)
        {
            if (really) context.Solve(true);
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
