/*
 * Opens an edit screen for one named matrix by pushing a new edit context onto the window context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class EditMatrixCommand : CommandBase<IWindowActionScreenContext>
    {
        public EditMatrixCommand(string matrixName)
        {
            MatrixName = matrixName;
        }

        private string MatrixName { get; set; }

        /// <summary>
        /// Always reports success; the screen is pushed only on a real run, so a dry run has no
        /// effect.
        /// </summary>
        public override bool DoExecute(IWindowActionScreenContext context, object data, bool really)
        {
            if (really)
            {
                IScreenContext c = EditMatrixContext.New(context, MatrixName);
                context.Push(c);
            }
            return true;
        }

        /// <summary>
        /// No undo handling is reported for opening the screen.
        /// </summary>
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.None;
        }
    }
}
