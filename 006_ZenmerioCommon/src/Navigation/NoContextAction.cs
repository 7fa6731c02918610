/*
 * The empty action: performing it does nothing and returns false, and IsEmpty being true makes
 * DoesSomething report false.
 */
using Zenmerio.Common.Contexts;


namespace Zenmerio.Common.Navigation
{
    public class NoContextAction : ContextAction
    {
        public override bool PerformInContext( IScreenContext context )
        {
            return false;
        }

        public override bool IsEmpty( )
        {
            return true;
        }
    }
}
