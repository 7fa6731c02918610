/*
 * Base class for undo and redo. DoExecute ignores data and hands the context, as IUndoRedo, to
 * TryDo. Subclasses implement TryDo, where really chooses between acting on the history and only
 * checking whether they could.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal abstract class UpdateFromHistoryCommand : CommandBase<IUndoRedoActionContext>
	{
		public UpdateFromHistoryCommand()
		{ }

		public override bool DoExecute(IUndoRedoActionContext context, object data, bool really)
		{
			return TryDo(context, really);
		}

		public abstract bool TryDo(IUndoRedo target, bool really);

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			// Any action on the model should not be saved on the history queue
			return UndoHandlings.None;
		}
	}
}
