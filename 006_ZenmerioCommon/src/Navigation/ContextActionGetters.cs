/*
 * Turns ContextActions factories into Func<ContextAction> getters, so a fresh action is built
 * every time a returned getter is invoked rather than once when it is declared.
 */
using System;
using Zenmerio.Common.Contexts;


namespace Zenmerio.Common.Navigation
{
    public static class ContextActionGetters
    {
        public static Func<ContextAction> Push( Func<IScreenContext> childContextGetter )
            => ( ) => ContextActions.Push( childContextGetter );


        public static Func<ContextAction> Push<TParent>( Func<TParent, IScreenContext> childContextGetter ) where TParent : class, IScreenContext
            => ( ) => ContextActions.Push( childContextGetter );


        public static Func<ContextAction> Concrete<TScreenContext>( Action<TScreenContext> action ) where TScreenContext : class, IScreenContext
            => ( ) => ContextActions.Concrete( action );


        public static Func<ContextAction> Concrete( Action action ) => ( ) => ContextActions.Concrete( action );


        /// <summary>
        /// Every call of this getter yields the same shared ContextActions.None instance.
        /// </summary>
        public static Func<ContextAction> NoAction { get; } = () => ContextActions.None;
    }
}
