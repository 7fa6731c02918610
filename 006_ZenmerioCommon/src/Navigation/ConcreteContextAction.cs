/*
 * Wraps a delegate as a ContextAction: performing it calls the delegate with the given context and
 * reports true, and it is never empty.
 */
using System;
using Zenmerio.Common.Contexts;


namespace Zenmerio.Common.Navigation
{
    public class ConcreteContextAction : ContextAction
    {
        public override bool PerformInContext( IScreenContext context )
        {
            Perform( context );
            return true;
        }

        public Action<IScreenContext> Perform { get; set; }

        public ConcreteContextAction( Action<IScreenContext> perform )
        {
            Perform = perform;
        }

        public override bool IsEmpty( )
        {
            return false;
        }
    }
}
