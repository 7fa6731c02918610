using System;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    /// <summary>
    /// Pushes a child screen built from the parent context.
    /// </summary>
    public class PushContextCommand<TParentContext> : CommandBase<TParentContext>
        where TParentContext : class, IActionContext, IScreenContext
    {
        //-----------------------------------------------------------------------
        public Func<TParentContext, IScreenContext> ChildContextGetter { get; set; }
        //-----------------------------------------------------------------------
        //-----------------------------------------------------------------------
        public PushContextCommand(Func<TParentContext, IScreenContext> childContextGetter)
        {
            this.ChildContextGetter = childContextGetter;
        }

        //-----------------------------------------------------------------------
        public override bool DoExecute(TParentContext context, object data, bool really)
        {
			if(really)
			{
				// The child is created only when really is true, so probing builds nothing and
				// always reports true.
				var childContext = this.ChildContextGetter(context);
				context.Push(childContext, false);
			}
            return true;
        }

        //-----------------------------------------------------------------------
        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            // Pushing records no undo step.
            return UndoHandlings.None;
        }
    }
}
