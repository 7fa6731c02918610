/*
 * Helpers for WeakReference<T> that tolerate null and reuse existing reference objects.
 */
using System;

namespace Zenmerio.Common
{
   public static class WeakReferenceAdditions
   {
      public static TTarget TryGetTarget<TTarget>(this WeakReference<TTarget> reference) where TTarget : class
      {
         TTarget target = default(TTarget);

         // A null reference or a collected target leaves target at its default, null.
         reference?.TryGetTarget(out target);
         return target;
      }

      /// <summary>
      /// An existing reference object is retargeted in place and returned; a new one is created
      /// only when none is passed.
      /// </summary>
      public static WeakReference<TTarget> CreateOrUpdate<TTarget>(TTarget target, WeakReference<TTarget> recycleMe = null) where TTarget : class
      {
         if (recycleMe == null)
         {
            recycleMe = new WeakReference<TTarget>(target);
         }
         else
         {
            recycleMe.SetTarget(target);
         }

         return recycleMe;
      }
   }
}
