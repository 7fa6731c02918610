using System;
using System.Collections.Generic;

namespace Zenmerio.Common
{
	public static class FuncAdditions
	{
		/// <summary>
		/// f(arg); a null function or a thrown exception is handled as asked and gives the default.
		/// </summary>
		public static TOut SafeInvoke<TIn, TOut>(this Func<TIn, TOut> f, TIn arg, ErrorHandling handling)
		{
			if (f == null)
			{
				handling.HandleError();
				return default(TOut);
			}
			try
			{
				return f(arg);
			}
			catch (Exception e)
			{
				handling.HandleException(e);
				return default(TOut);
			}
		}

		/// <summary>
		/// f(), or the default for a null function (handled as asked).
		/// </summary>
		public static T SafeInvoke<T>(this Func<T> f, ErrorHandling handling = ErrorHandling.None)
		{
			if (f == null)
			{
				handling.HandleError();
				return default(T);
			}
			return f();
		}

		/// <summary>
		/// f(arg), or defaultValue when the function or the argument is null.
		/// </summary>
		public static TOut SafeInvoke<TIn, TOut>(this Func<TIn, TOut> f, TIn arg, TOut defaultValue)
		{
			if (f == null || arg == null)
			{
				return defaultValue;
			}
			return f(arg);
		}

		/// <summary>
		/// f(arg1, arg2); the default when the function or the first argument is null.
		/// </summary>
		public static TOut InvokeNullChecking<TIn1, TIn2, TOut>(this Func<TIn1, TIn2, TOut> f, TIn1 arg1, TIn2 arg2)
		{
			if (f == null || arg1 == null)
			{
				return default(TOut);
			}
			return f(arg1, arg2);
		}

		/// <summary>
		/// p(arg), or defaultValue when the predicate or the argument is null.
		/// </summary>
		public static bool SafeInvoke<T>(this Predicate<T> p, T arg, bool defaultValue)
		{
			if (p == null || arg == null)
			{
				return defaultValue;
			}
			return p(arg);
		}

		/// <summary>
		/// Steps from start while each result can step again, and gives the last result: the end of
		/// the chain is a result that steps to nothing, to itself, or to one already seen.
		/// </summary>
		public static TEnd FollowChainToEnd<T, TEnd>(Func<T, TEnd> step, T start)
			where T : class
			where TEnd : class
		{
			var seen = new HashSet<object>();
			object current = start;
			TEnd result = start as TEnd;
			while (current is T link && seen.Add(link))
			{
				var next = step(link);
				if (next == null || ReferenceEquals(next, current))
				{
					break;
				}
				result = next;
				current = next;
			}
			return result;
		}

		/// <summary>
		/// The function on a wider argument type: an argument that is not a TNarrow is handled as
		/// asked and gives the default.
		/// </summary>
		public static Func<TWide, TOut> CastDomain<TNarrow, TWide, TOut>(Func<TNarrow, TOut> f, ErrorHandling handling)
		{
			return wide =>
			{
				if (wide is TNarrow narrow)
				{
					return f(narrow);
				}
				handling.HandleError();
				return default(TOut);
			};
		}

		/// <summary>
		/// f followed by then: x => then(f(x)).
		/// </summary>
		public static Func<TIn, TOut> Compose<TIn, TMid, TOut>(this Func<TIn, TMid> f, Func<TMid, TOut> then)
		{
			return x => then(f(x));
		}
	}
}
