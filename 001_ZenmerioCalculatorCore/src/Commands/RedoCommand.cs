/*
 * Redo command: when really is true it redoes through TryRedo, and otherwise it only asks CanRedo,
 * leaving the history unchanged.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class RedoCommand : UpdateFromHistoryCommand
	{
		public RedoCommand()
		{ }

		public override bool TryDo(IUndoRedo target, bool really)
		{
			if (really)
			{
				return target.TryRedo();
			}
			else
			{
				return target.CanRedo();
			}
		}
	}
}
