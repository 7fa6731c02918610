/*
 * Calls Pop(false) on the context it runs in and reports success; it differs from
 * PopToBookmarkAction only in that argument.
 */
using Zenmerio.Common.Contexts;


namespace Zenmerio.Common.Navigation
{
    public class PopOnceNavigationAction : ContextAction
    {
        public PopOnceNavigationAction( )
        {
        }

        public override bool PerformInContext( Zenmerio.Common.Contexts.IScreenContext context )
        {
            context.Pop( false );
            return true;
        }

        public override bool IsEmpty( )
        {
            return false;
        }
    }
}
