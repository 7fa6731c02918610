/*
 * Extension helpers: a null-guarded projection, and pairwise scans over a sequence.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Portable;
using Zenmerio.Common.UserData;

namespace Zenmerio.Common.Portable
{
    public static class ObjectAdditions
    {
        /// <summary>
        /// Returns fInstance(o) when o is non-null, otherwise fNull(), or default(T) when fNull is
        /// absent. For a non-nullable value type S, fInstance always runs.
        /// </summary>
        static public T Nz<S,T>(this S o, Func<S,T> fInstance, Func<T> fNull = null) 
        {
            if (o != null)
                return fInstance(o);
            Func<T> actualfNull = fNull ?? (() => default(T));
            return actualfNull();
        }
        /// <summary>
        /// Lazily yields selector(previous, current), with the seed acting as previous for the
        /// first item; for example, [1,2,3] with seed 0 gives (0,1), (1,2), (2,3).
        /// </summary>
        public static IEnumerable<TResult> Scan<TSource, TResult>(this IEnumerable<TSource> source, TSource seed, Func<TSource, TSource, TResult> selector)
        {
            foreach (var item in source)
                yield return selector(seed, seed = item);
        }
        public static IEnumerable<TResult> Scan<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TSource, TResult> selector)
        {
            return Scan(source, default(TSource), selector);
        }
    }
}
