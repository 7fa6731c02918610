/*
 * Clears everything through the context's ClearAll, but only when `really` is true; it always
 * reports success and is undone by snapshot.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class ClearAllCommand : CommandBase<IClearAllActionContext>
	{
		public override bool DoExecute( IClearAllActionContext context, object data, bool really )
		{
			if ( really )
			{
				context.ClearAll ( );
			}
			return true;
		}

		public override UndoHandling GetUndoHandling( IActionContext target )
		{ return UndoHandlings.Snapshot; }
	}
}
