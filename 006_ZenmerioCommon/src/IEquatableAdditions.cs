using System;

namespace Zenmerio.Common
{
	/// <summary>
	/// Implementation of IEquatable is a bit more challenging for complex systems where things may be equal if for example their
	/// pointers match.  Instead of casting to T and then performing the equals implementation, this requires the caller to cast into the generic class placeholder T so that
	/// the equals method works on any type including null.  It's often used like this:
    /// 
    /// public bool Equals(MyClass other)
    /// {
    ///     return IEquatableAdditions.OperatorEqualsImplementation(this, other);
    /// }
	/// </summary> 
	public static class IEquatableAdditions
	{
        /// <summary>
        /// Two nulls are equal, one null is unequal, and only when both are present is first's
        /// Equals consulted.
        /// </summary>
        public static bool OperatorEqualsImplementation<T>(this IEquatable<T> first, IEquatable<T> second)
        {
            bool result = false;
            
            if (first == null && second == null)
            {
                result = true;
            }
            else if (first != null && second != null)
            {
                result = first.Equals(second);
            }

            return result;	}

        /// <summary>
        /// False when obj is null or not a T; an instance of a subtype of T still reaches Equals.
        /// </summary>
        public static bool EqualsObjectImplementation<T>(this T equatable, object obj) where T : IEquatable<T>
        {
            bool result = false;
            if (obj is T)
            {
                result = equatable.Equals((T)obj);
            }
            
            return result;
        }
    }
}
