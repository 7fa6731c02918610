/*
 * Adapts a command written for context type TFrom so it can stand where commands for TTo are
 * expected. It executes only when the actual context object is also a TFrom; otherwise it reports
 * false without calling the inner command.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
	class CastingCommand<TFrom, TTo> : CommandBase<TTo> where TFrom: class, IActionContext
		where TTo: class, IActionContext
	{
        //-----------------------------------------------------------------------
        public ICommandDetails<IActionContext, TFrom> InnerCommand
        {
            get;
            set;
		}

        //-----------------------------------------------------------------------
        public CastingCommand(ICommandDetails<IActionContext, TFrom> inner)
		{
			this.InnerCommand = inner;
		}

		//-----------------------------------------------------------------------
        public override bool DoExecute(TTo context, object data, bool really)
		{
			var ret = false;
			if(((object)context) is TFrom)
			{
                ret = this.InnerCommand.DoExecute(((object)context) as TFrom, data, really);
			}

			return ret;
		}

		//-----------------------------------------------------------------------
		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			// Undo handling is delegated unchanged, whatever the target's type.
			return this.InnerCommand.GetUndoHandling(target);
		}
	}
}
