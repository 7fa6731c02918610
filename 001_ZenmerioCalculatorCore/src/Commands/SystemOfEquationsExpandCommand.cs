/*
 * Grows the system by one row and one column, with undo by snapshot.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class SystemOfEquationsExpandCommand : CommandBase<SystemOfEquationsContext>
	{
		public SystemOfEquationsExpandCommand ()
		{
		}

		#region implemented abstract members of CommandBase

		public override bool DoExecute (SystemOfEquationsContext context, object data, bool really)
		{
			if (really) {
				// The column count is read before AddRow. For 4 columns, the new column is
				// inserted at index 3, just before the existing last column.
				var oldColumns = context.GetMatrix ().NColumns;
				context.AddRow ();
				context.InsertColumn (oldColumns - 1);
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
