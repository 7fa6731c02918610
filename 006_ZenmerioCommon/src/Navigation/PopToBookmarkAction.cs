/*
 * Calls Pop(true) on the context it runs in and reports success; it differs from
 * PopOnceNavigationAction only in that argument.
 */
using Zenmerio.Common.Contexts;


namespace Zenmerio.Common.Navigation
{
    public class PopToBookmarkAction : ContextAction
    {
        public PopToBookmarkAction( )
        {
        }

        public override bool PerformInContext( Zenmerio.Common.Contexts.IScreenContext context )
        {
            context.Pop( true );
            return true;
        }

        public override bool IsEmpty( )
        {
            return false;
        }
    }
}
