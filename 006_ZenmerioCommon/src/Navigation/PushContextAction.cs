/*
 * Pushes a child context onto the context it runs in; the child comes from a getter that receives
 * the parent and is evaluated on each perform, or, through the first constructor, is a fixed
 * instance.
 */
using System;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Timers;


namespace Zenmerio.Common.Navigation
{
    public class PushContextAction : ContextAction
    {
        public Func<IScreenContext, IScreenContext> ChildScreenContextGetter { get; set; }

        public PushContextAction( IScreenContext screenContext )
        {
            ChildScreenContextGetter = parentContext => screenContext;
        }

        public PushContextAction( Func<IScreenContext, IScreenContext> getter )
        {
            ChildScreenContextGetter = getter;
        }

        public override bool PerformInContext( IScreenContext context )
        {
            var center = WJNotificationCenter.DefaultCenter;

            // Computed at perform time, so the getter sees the parent the action is actually run
            // in.
            var childScreenContext = ChildScreenContextGetter( context );

            context.Push( childScreenContext );
            return true;
        }

        public override bool IsEmpty( )
        {
            return false;
        }
    }
}
