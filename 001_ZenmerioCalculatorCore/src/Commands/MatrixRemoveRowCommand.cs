/*
 * Removes the last row of the matrix being edited when run for real; a dry run changes nothing and
 * reports true, so the command always applies. Undo restores a snapshot.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class MatrixRemoveRowCommand : CommandBase<EditMatrixContext>
	{
		#region implemented abstract members of CommandBase
		public override bool DoExecute (EditMatrixContext context, object data, bool really)
		{
			if (really) {
				context.RemoveLastRow ();
			}
			return true;
		}
		#endregion

		#region implemented abstract members of CommandBase
		public override UndoHandling GetUndoHandling (IActionContext target)
		{
			return UndoHandlings.Snapshot;
		}
		#endregion
	}
}
