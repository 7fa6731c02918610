/*
 * Push action whose child context needs data prepared in advance: the constructor starts the prep
 * task, its completion stores the result and marks the action ready, and performing then pushes a
 * child built from the parent and that data.
 */
using System;
using System.Threading.Tasks;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Timers;


namespace Zenmerio.Common.Navigation
{
    public class PreppedPushContextAction<TParent, TData> : ContextAction
        where TParent : class, IScreenContext
        where TData : IContextSource
    {
        private TData _CacheData { get; set; }

        private TData CacheData
        {
            get
            {
                return _CacheData;
            }
            set
            {
                // The stored value is replaced only when AnyType.DoesNotEqual reports a
                // difference.
                if( AnyType.DoesNotEqual( _CacheData, value ) )
                {
                    _CacheData = value;
                }
            }
        }

        private bool ReadyToPerform { get; set; }
        private Func<TParent, TData, IScreenContext> MakeChild { get; set; }
        public string DebugInfo { get; set; }

        public PreppedPushContextAction( Func<Task<TData>> prep, Func<TParent, TData, IScreenContext> makeChild, string debugInfo = null )
        {
            DebugInfo = debugInfo;
            prep.FireAndForget( data =>
            {
                CacheData = data;
                ReadyToPerform = true;
            }, true );
            MakeChild = makeChild;
        }

        public override bool PerformInContext( Zenmerio.Common.Contexts.IScreenContext context )
        {
            // Before prep has completed nothing is pushed, but true is still returned.
            if( ReadyToPerform )
            {
                // par is null when the context is not a TParent, and MakeChild receives it as it
                // is.
                var par = context as TParent;
                var da = CacheData;
                var child = MakeChild( par, da );
                context.Push( child );
            }

            return true;
        }

        public override bool IsEmpty( )
        {
            return false;
        }
    }
}
