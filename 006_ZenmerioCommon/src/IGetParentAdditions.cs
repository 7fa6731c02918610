using System.Collections.Generic;

namespace Zenmerio.Common
{
	public static class IGetParentAdditions
	{
		/// <typeparam name="U">The object may not actually have a parent, so you can cast and specify
		/// a more useful parent object this way.
		/// </typeparam>
		public static IEnumerable<T> Ancestors<T, U>(
			this T t)
			where T : IGetParent<U>
		{
			var getter = new System.Func<T, U>(tt => tt.GetParent());
			return t.Ancestors(getter);
		}

		/// <typeparam name="U">The object may not actually have a parent, so you can cast and specify
		/// a more useful parent object this way.</typeparam>
		public static IEnumerable<T> Ancestors<T, U>(
			this T t,
			System.Func<T, U> parentGetter)
		{
			// Yields t itself first, then each parent. Stops when a parent equals its child, so a
			// self-parent cannot loop forever, or when the parent is not a T, which includes null.
			var cur = t;
			while (cur != null)
			{
				yield return cur;
				var rawParent = parentGetter(cur);
				// If the parent equals the child, the child is the parent.
				// That's clearly a debugging case, so don't going through the list forever.
				if (AnyType.DoesEqual<object>(rawParent, cur)
					|| !(rawParent is T))
				{
					break;
				}
				cur = (T)(object)rawParent;
			}
		}

		public static T FindAncestor<T>(
			this T t,
			System.Predicate<T> condition,
			ErrorHandling errorHandling)
			where T : IGetParent<T>
		{
			// If no object matches, cur ends as null, so the error handling runs and may throw
			// before null is returned.
			var cur = t;

			for (; cur != null; cur = cur.GetParent())
			{
				if (condition(cur))
				{
					break;
				}
			}
			if (cur == null)
			{
				errorHandling.HandleError();
			}
			return cur;
		}

		/// <typeparam name="T">The source type that might have an R ancestor</typeparam>
		/// <typeparam name="U">The return type containing method (GetParent) because R may not be the return
		/// type of GetParent</typeparam>
		/// <typeparam name="R">The type you're trying to find</typeparam>
		/// <returns>Ancestor of type R, or default(R) if not found.</returns>
		public static R FindAncestor<T, U, R>(
			this T t,
			ErrorHandling errorHandling = ErrorHandling.BreakPoint)
			where T : IGetParent<U>
			where R : U
		{
			// Tests t and then its parent, so an R parent that is not a T is still found. A
			// self-parent or a non-T parent ends the walk with default(R).
			while (t != null)
			{
				if (t is R)
				{
					return (R)(object)t;
				}
				var parent = t.GetParent();
				if (AnyType.DoesEqual<object>(t, parent))
				{
					break;
				}
				if (parent is R)
				{
					return (R)(object)parent;
				}
				if (!(parent is T))
				{
					break;
				}
				t = (T)(object)parent;
			}
			errorHandling.HandleError();
			return default(R);
		}
	}
}
