/*
 * Base type for navigation steps run against a screen context, plus a check of whether an action
 * does anything that tolerates null.
 */
using Zenmerio.Common.Contexts;
using Newtonsoft.Json;


namespace Zenmerio.Common.Navigation
{
    public abstract class ContextAction : ModelObject
    {
        public abstract bool PerformInContext( IScreenContext context );

        public abstract bool IsEmpty( );
    }

    public static class ContextActionAdditions
    {
        /// <summary>
        /// A null action counts as doing nothing; otherwise the answer is the negation of IsEmpty.
        /// </summary>
        public static bool DoesSomething( this ContextAction action )
        {
            var retVal = false;
            if( action != null )
            {
                retVal = !action.IsEmpty( );
            }
            return retVal;
        }
    }
}
