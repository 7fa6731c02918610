using System;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    /// <summary>
    /// Pushes a child screen built from the parent context. The parent may be named by any of its
    /// action-context interfaces; a parent that is no screen cannot push and reports false.
    /// </summary>
    public class PushContextCommand<TParentContext> : CommandBase<TParentContext>
        where TParentContext : class, IActionContext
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
			var screen = context as IScreenContext;
			if(screen == null)
			{
				return false;
			}
			if(really)
			{
				// The child is created only when really is true, so probing builds nothing and
				// reports true for a screen.
				var childContext = this.ChildContextGetter(context);
				screen.Push(childContext, false);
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
