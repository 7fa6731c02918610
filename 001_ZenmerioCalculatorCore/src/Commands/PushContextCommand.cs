using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Notifications;
using Zenmerio.Common.Notifications;
using System;

namespace Zenmerio.Calculator.Core.Commands
{
	/**
	 * Pushes specified context
	 * @param data Ignored
	 */
	public class PushContextCommand<TParentContext> : CommandBase<TParentContext>
		where TParentContext : class, IActionContext
	{
		/**
		 * context doesn't need to be set -> you may need to refer to the context being pushed
		 */
		public PushContextCommand(Func<TParentContext, IScreenContext> childContextGetter)
		{
			this.ChildContextGetter = childContextGetter;
		}


		public Func<TParentContext, IScreenContext> ChildContextGetter{ get;set;}

		override protected void Execute(TParentContext context, object data = null)
		{
			var getter = this.ChildContextGetter;
			// The child is built at execute time from the parent, so each execution can push a
			// fresh, context-dependent screen.
			var childContext = getter(context);

			// This only posts a push request; the screen change is left to whoever handles the
			// notification.
			NotificationCenter.DefaultCenter.PostPushScreenRequest(context, childContext);
		}

		/// <summary>
		/// Leaving this empty means undo never pops the pushed screen.
		/// </summary>
		public override void UndoImplementation(TParentContext context, object data = null)
		{
			//No undo for this command
		}
	}

}
