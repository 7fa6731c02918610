/*
 * A command for any context type T that never applies. DoExecute reports false, so probing code
 * such as CommandPair treats it as unavailable, and it records no undo.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
	class NoOpCommand<T> : CommandBase<T> where T: class, IActionContext
	{
		//-----------------------------------------------------------------------
		public NoOpCommand()
		{
		}

		//-----------------------------------------------------------------------
		public override bool DoExecute(T context, object data, bool really)
		{
			return false;
		}

		//-----------------------------------------------------------------------
		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
