/*
 * Produces named resources through a subclass's ResourceGenerator and can memoize them in a
 * concurrent dictionary; the async variant runs the same lookup on a task.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Zenmerio.Common.Debugging;


namespace Zenmerio.Common.Resources
{
    public abstract class LockingResourceCache<TOutput>
    {
        /// <summary>
        /// A static field of a generic class exists once per TOutput, so every subclass with the
        /// same TOutput shares this cache, keyed by resource name alone.
        /// </summary>
        static ConcurrentDictionary<string, TOutput> ResourceCache
            = new ConcurrentDictionary<string, TOutput>( );


        protected abstract TOutput ResourceGenerator( string resourceName );


        TOutput GetAndCacheNamedResource( string resourceName )
        {
            // Whatever the generator returns, null included, is stored; under contention GetOrAdd
            // may call the generator more than once but keeps a single result.
            return ResourceCache.GetOrAdd( resourceName, ResourceGenerator );
        }


        TOutput GetNamedResourceWithoutCaching( string resourceName )
        {
            return ResourceGenerator( resourceName );
        }


        public TOutput GetNamedResource( string resourceName, bool shouldCache )
        {
            TOutput retVal;

            if( shouldCache )
            {
                retVal = GetAndCacheNamedResource( resourceName );
            }
            else
            {
                retVal = GetNamedResourceWithoutCaching( resourceName );
            }

            return retVal;
        }

        public Task<TOutput> GetNamedResourceAsync( string resourceName, bool shouldCache )
            => Task.Factory.StartNew( ( ) => GetNamedResource( resourceName, shouldCache ) );
    }
}
