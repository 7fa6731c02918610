using System.Collections.Generic;

namespace Zenmerio.Common
{
	/// <summary>
	/// Helpers that work on a value of any type, reference or value, without boxing surprises.
	/// </summary>
	public static class AnyType
	{
		/// <summary>
		/// Equality by EqualityComparer.Default, so two nulls are equal and value types compare by
		/// value.
		/// </summary>
		public static bool DoesEqual<T>(T a, T b)
		{
			return EqualityComparer<T>.Default.Equals(a, b);
		}

		public static bool DoesNotEqual<T>(T a, T b)
		{
			return !DoesEqual(a, b);
		}

		/// <summary>
		/// True for null, and for a value type's default (0, false, ...).
		/// </summary>
		public static bool EqualsDefault<T>(this T value)
		{
			return DoesEqual(value, default(T));
		}

		/// <summary>
		/// Whether the value passes the null check, i.e. is not null.
		/// </summary>
		public static bool ReturningNullCheck<T>(T value)
		{
			return !EqualsDefault(value) || typeof(T).IsValueType;
		}

		/// <summary>
		/// value when it is not the default, else backup.
		/// </summary>
		public static T EmergencyBackup<T>(T value, T backup)
		{
			return EqualsDefault(value) ? backup : value;
		}

		/// <summary>
		/// value as TOut; null when it is no TOut. A non-null value of another type is handled
		/// as an error by handling.
		/// </summary>
		public static TOut Cast<TIn, TOut>(this TIn value, ErrorHandling handling = ErrorHandling.None)
		{
			object boxed = value;
			if (boxed is TOut result)
			{
				return result;
			}
			if (boxed != null)
			{
				handling.HandleError();
			}
			return default(TOut);
		}

		/// <summary>
		/// The type name, with the object's identity hash when full is true (not its ToString,
		/// which callers build from this); "null" for null.
		/// </summary>
		public static string DebugName<T>(this T value, bool full = false)
		{
			object boxed = value;
			if (boxed == null)
			{
				return "null";
			}
			var name = boxed.GetType().Name;
			return full ? name + "#" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(boxed) : name;
		}

		/// <summary>
		/// Whether the debug name (DebugName) starts with the prefix.
		/// </summary>
		public static bool DebugNameStartsWith<T>(this T value, bool full, string prefix)
		{
			return value.DebugName(full).StartsWith(prefix, System.StringComparison.Ordinal);
		}
	}
}
