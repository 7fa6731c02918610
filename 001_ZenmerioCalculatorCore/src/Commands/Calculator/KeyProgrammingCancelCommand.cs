/*
 * Cancels an in-progress key programming step on the context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class KeyProgrammingCancelCommand : CommandBase<IKeyProgrammingActionContext>
    {
        public KeyProgrammingCancelCommand() { }

        /// <summary>
        /// Always succeeds; only a real run calls CancelKeyProgramming, and no undo step is
        /// reported.
        /// </summary>
        public override bool DoExecute(IKeyProgrammingActionContext context, object data, bool really)
        {
            if (really)
            {
                context.CancelKeyProgramming();
            }
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
