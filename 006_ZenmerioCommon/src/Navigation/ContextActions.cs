/*
 * Factory methods for the concrete ContextAction kinds: pushes whose child context is computed
 * when the action runs, pushes that wait on asynchronously prepared data, delegate-backed actions,
 * and a shared empty action.
 */
using System;
using System.Threading.Tasks;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;


namespace Zenmerio.Common.Navigation
{
    public static class ContextActions
    {
        /// <summary>
        /// The parent context is ignored, and childContextGetter is called anew on each perform.
        /// </summary>
        public static ContextAction Push<TScreenContext>( Func<TScreenContext> childContextGetter ) where TScreenContext : IScreenContext
            => new PushContextAction( parent => childContextGetter( ) );


        public static ContextAction MissingFile => Push( ( ) => SpecificTextScreenContexts.MissingFile( ) );


        /// <summary>
        /// The parent is cast with as, so the getter receives null when the running context is not
        /// a TParent.
        /// </summary>
        public static ContextAction Push<TParent>( Func<TParent, IScreenContext> childContextGetter ) where TParent : class, IScreenContext
            => new PushContextAction( parent => childContextGetter( parent as TParent ) );


        public static ContextAction PreppedPush<TParent, TData>( Func<Task<TData>> prep, Func<TParent, TData, IScreenContext> makeChild, string debug = null )
            where TParent : class, IScreenContext
            where TData : IContextSource
            => new PreppedPushContextAction<TParent, TData>( prep, makeChild );


        public static ConcreteContextAction Concrete( Action<IScreenContext> action ) => new ConcreteContextAction( action );


        public static ConcreteContextAction Concrete( Action action )
            => Concrete( (ScreenContext ctx) => action( ) );


        /// <summary>
        /// The delegate runs only when the check on the cast to TContext passes; otherwise
        /// performing does nothing but still reports true.
        /// </summary>
        public static ConcreteContextAction Concrete<TContext>( Action<TContext> action ) where TContext : class, IScreenContext
            => Concrete( context =>
            {
                if( CommonDebug.ReturningNullCheck( context as TContext ) )
                {
                    action( (context as TContext) );
                }
            } );


        public static ContextAction None { get; } = new NoContextAction( );
    }
}
