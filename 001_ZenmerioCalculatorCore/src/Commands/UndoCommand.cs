/*
 * Undo command: when really is true it undoes through TryUndo, and otherwise it only asks CanUndo,
 * leaving the history unchanged.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class UndoCommand : UpdateFromHistoryCommand
	{
		public UndoCommand()
		{ }

		public override bool TryDo(IUndoRedo target, bool really)
		{
			if (really)
			{
				return target.TryUndo();
			}
			else
			{
				return target.CanUndo();
			}
		}
	}
}
