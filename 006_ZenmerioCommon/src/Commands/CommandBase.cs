/*
 * Base for commands typed to one context interface T. TryDoExecute and ExecuteAndUpdate accept any
 * IActionContext and reach DoExecute only when the context is a T. The really flag lets a caller
 * ask whether the command applies (false) before running it (true).
 */
using Zenmerio.Common.Contexts;

using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Commands
{
    public abstract class CommandBase<T> : IGenericCommand, ICommand<IActionContext>, ICommandDetails<IActionContext, T>
        where T : class, IActionContext
    {
        //-----------------------------------------------------------------------
        public abstract bool DoExecute(T context, object data, bool really);
        public abstract UndoHandling GetUndoHandling(IActionContext target);

        //-----------------------------------------------------------------------
        public bool TryDoExecute(IActionContext context, object data, bool really)
        {
            var ret = false;

            if(context is T)
            {
                var contextA = context as T;
                ret = this.DoExecute(contextA, data, really);
            }

            return ret;
        }
		
		//-----------------------------------------------------------------------
		public virtual void ExecuteAndUpdate(IActionContext context, object data = null)
		{
			if(context is T)
			{
				// The undo handling is applied before DoExecute runs; a null handling is skipped
				// through ReturningNullCheck.
				var handling = this.GetUndoHandling(context);
				if(CommonDebug.ReturningNullCheck(handling))
				{
					handling.HandleUpdate(context);
				}

                // DoExecute's result is ignored here, and the keyboard update follows whether or
                // not it succeeded.
                this.DoExecute((T)((object)context), data, true);
                context.UpdateKeyboard();
			}
			else
			{
                // A context of the wrong type is not executed at all.
                CommonDebug.BreakPoint("Sending context has the wrong type!");
			}
		}
    }
}
