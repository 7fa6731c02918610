using System;

namespace Zenmerio.Common
{
	/// <summary>
	/// Classes extensions
	/// </summary>
	public static class ClassAdditions
	{
        /// <summary>
        /// Acts as obj ?? backup, but this function can have parameters and then can be used as member function calls
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="backup">Backup.</param>
        /// <typeparam name="T">The object type.</typeparam>
        public static T NotNull<T>(this T obj, T backup) where T : class
        {
            // Returns backup whenever obj is null; backup itself may be null.
            T ret = obj;
            if (ret == null)
            {
                ret = backup;
            }

            return ret;
        }
    }

    public static class Funcs
    {
        public static Func<T1, T2> Default<T1, T2>()
        {
            // The returned function ignores its argument and always yields default(T2): null for
            // reference types, zero for numbers.
            return t1 => default(T2);
        }

        public static Func<Graphics.IElement, Graphics.IElement> NullElement()
        {
            return e => null;
        }
    }
}
