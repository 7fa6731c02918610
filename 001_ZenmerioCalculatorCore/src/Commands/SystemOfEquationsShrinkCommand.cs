/*
 * Shrinks the system by one row and one column, with undo by snapshot, and reports true even when
 * it does nothing.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class SystemOfEquationsShrinkCommand : CommandBase<SystemOfEquationsContext>
	{
		public SystemOfEquationsShrinkCommand ()
		{
		}

		#region implemented abstract members of CommandBase

		public override bool DoExecute (SystemOfEquationsContext context, object data, bool really)
		{
			var cols = context.GetMatrix ().NColumns;
			// Nothing is removed at 2 or fewer columns. For 4 columns, the last row and column
			// index 2, the second-to-last, are removed.
			if (cols > 2 && really) {
				context.RemoveLastRow ();
                context.RemoveColumn (cols - 2);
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
