using System;
namespace Zenmerio.Common
{
    public static class LockAdditions
    {
        /// <summary>
        /// The first read is unlocked; the lock is taken only when it gives default, and the value
        /// is re-read inside so only one caller runs createAndCacheValue. That action must store
        /// where getCurrentValue reads, or default is returned.
        /// </summary>
        public static T GetOrCreate<T>(Func<T> getCurrentValue, object lockOnMe, Action createAndCacheValue)
        {
            T currentValue = getCurrentValue();

            if (AnyType.EqualsDefault(currentValue))
            {
                lock (lockOnMe)
                {
                    // Now we're in something that has flowed serially - so we can check again and either we didn't write the new value
                    // or someone else did

                    currentValue = getCurrentValue();

                    if (AnyType.EqualsDefault(currentValue))
                    {
                        createAndCacheValue();
                        currentValue = getCurrentValue();
                    }
                }
            }

            return currentValue;
        }
    }
}
