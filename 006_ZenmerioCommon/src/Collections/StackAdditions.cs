/*
 * Extension methods that use a Stack<T> as an object pool. GetOrCreate takes a pooled instance and
 * resets it, or constructs one when the pool is empty, and Dispose returns an instance to the
 * pool. PopOrNull and CreateOrRecycleClone also reuse pooled instances, but unlike the other two
 * they take no lock.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Portable;
using Zenmerio.Common.Collections;

namespace Zenmerio.Common.Collections
{ 
    public static class StackAdditions
    {
        /// <summary>
        /// The lock covers only the count and the pop; Reset runs afterwards, outside the lock.
        /// </summary>
        static public T GetOrCreate<T>(this Stack<T> list) where T:IReset,new()
        {
            T t = default(T);
            int count = 0;
            lock (list)
            {
                count = list.Count;
                if (count > 0)
                {
                    t = list.Pop();
                }
            }
            if (count > 0)
                t.Reset ();
            else
                t = new T();
            return t;
        }
        /// <summary>
        /// Returns null when IsNullOrEmpty holds, else pops the top entry.
        /// </summary>
        static public T PopOrNull<T>(this Stack<T> list) where T:class
        {
            if (list.IsNullOrEmpty())
                return null;
            return list.Pop();
        }
        /// <summary>
        /// When the stack yields an instance, becomeClone(result, cloneMe) copies cloneMe into it;
        /// when it yields null, createClone(cloneMe) builds a fresh one.
        /// </summary>
        static public T CreateOrRecycleClone<T>(this Stack<T> list, T cloneMe, Func<T,T> createClone, Action<T,T> becomeClone) where T:class
        {
            var result = list.PopOrNull();
            if (result == null)
            {
                result = createClone(cloneMe);
            }
            else
            {
                becomeClone(result, cloneMe);
            }
            return result;
        }
        /// <summary>
        /// Pushes under the stack's lock and skips an instance already pooled, so the same object
        /// is never held twice; the Contains check scans the whole pool.
        /// </summary>
        static public void Dispose<T>(this Stack<T> list, T disposeMe)
        {
            lock (list)
                if (!list.Contains(disposeMe))
                    list.Push(disposeMe);
        }
    }
}
