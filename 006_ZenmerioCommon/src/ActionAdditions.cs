using System;
using System.Threading.Tasks;

namespace Zenmerio.Common
{
	/// <summary>
	/// Perform an action like this:
	/// 	new Action ().SafeInvoke ();
	/// Or like this:
	/// 	myAction.SafeInvoke ();
	/// This is just Action.Invoke with an added null check.  Some differences between this
	/// and, for example, Firebase.Database.TransactionHandlerAdditions is that the return type will always
	/// be void and the function is called Invoke instead of RunSafely.
	/// </summary>
	public static class ActionAdditions
	{
		/// <summary>
		/// A null action is not an error by default: handling.HandleError is called instead of
		/// throwing, and with None nothing is reported.
		/// </summary>
		public static void SafeInvoke(this Action a, ErrorHandling handling = ErrorHandling.None)
		{
			if (a != null)
			{
				a.Invoke();
			}
			else
			{
				handling.HandleError();
			}
		}

		/// <summary>
		/// Invokes this action after the given number of milliseconds
		/// </summary>
		/// <param name="a">The action in question</param>
		/// <param name="millisecondsDelay">Milliseconds delay</param>
		/// <param name="synchronous">True if the continuation should run synchronously</param>
		public static void DelayedInvoke(this Action a, int millisecondsDelay, bool synchronous)
		{
			// With synchronous true the action runs on the thread that completes the delay. An
			// exception from the action stays in the discarded continuation task and is never
			// observed.
			TaskContinuationOptions options = synchronous ? TaskContinuationOptions.ExecuteSynchronously : TaskContinuationOptions.None;
			Task.Delay(millisecondsDelay).ContinueWith(t => a.Invoke(), options);
		}

        /// <summary>
        /// Every exception from the action is swallowed, including those from a null action.
        /// </summary>
        public static Action IgnoreExceptions(this Action a)
        {
            return new Action(() =>
            {
                try
                {
                    a.Invoke();
                }
                catch {}
            });
        }

        /// <summary>
        /// Wraps both the calling of and the scheduling of an Action in a try/catch-rethrow which allows extra debugging information
        /// </summary>
        /// <returns>An action with extra try/catch protection</returns>
        /// <param name="a">The action in question</param>
        /// <param name="handling">Backup in the case of any exceptions</param>
        public static Action HandleExceptions(this Action a, ErrorHandling handling = ErrorHandling.BreakPoint)
        {
            // A null action goes to handling.HandleError through SafeInvoke; an exception thrown
            // by the action goes to handling.HandleException instead of propagating.
            return new Action(() =>
            {
                try
                {
                    a.SafeInvoke(handling);
                }
                catch (Exception e)
                {
                    handling.HandleException(e);
                }
            });
        }

        /// <summary>
        /// Wraps the Invoke call of an Action in a try/catch -- use both for error checking and a sanity check discovering bugs
        /// </summary>
        /// <param name="a">The action in question</param>
        /// <param name="handling">Backup in the case of any exceptions</param>
        public static void ExceptionHandlingInvoke(this Action a, ErrorHandling handling = ErrorHandling.BreakPoint)
        {
            a.HandleExceptions(handling).Invoke();
        }

		/// <summary>
		/// Perform an action with input a:
		/// 	new Action&lt;type&gt;(actionInQuestion).SafeInvoke (someInput);
		/// Or like this:
		/// 	myAction.SafeInvoke (someInput);
		/// This is just Action.Invoke with an added null check.
		/// </summary>
		/// <param name="a">The action in question</param>
		/// <param name="t">Input to the action</param>
		/// <param name="handling">How to handle the case that the action is null</param>
		/// <typeparam name="T">Input type</typeparam>
		public static void SafeInvoke<T>(this Action<T> a, T t, ErrorHandling handling = ErrorHandling.None)
        {
            if (a != null)
            {
                a.Invoke(t);
            }
            else
            {
                handling.HandleError();
            }
		}

		/// <summary>
		/// If either side is null the other is returned, so two nulls give null. a runs before b,
		/// and if a throws, b never runs.
		/// </summary>
		public static Action Concat(this Action a, Action b)
		{
			if (a == null)
			{
				return b;
			}

			if (b == null)
			{
				return a;
			}

			return new Action(() =>
			{
				a.Invoke();
				b.Invoke();
			});
		}

		public static Action<T> Concat<T>(this Action<T> a, Action<T> b)
		{
			if (a == null)
			{
				return b;
			}

			if (b == null)
			{
				return a;
			}

			return new Action<T>(t =>
			{
				a.Invoke(t);
				b.Invoke(t);
			});
		}

		/// <summary>
		/// With only b present, the result ignores its argument and calls b.
		/// </summary>
		public static Action<T> Concat<T>(this Action<T> a, Action b)
		{
			if (b == null)
			{
				return a;
			}

			if (a == null)
			{
				return new Action<T>(_ => b.Invoke());
			}

			return new Action<T>(t =>
			{
				a.Invoke(t);
				b.Invoke();
			});
		}

		/// <summary>
		/// With only a present, the argument is dropped and a alone runs.
		/// </summary>
		public static Action<T> Concat<T>(this Action a, Action<T> b)
		{
			if (a == null)
			{
				return b;
			}
			
			if (b == null)
			{
				return new Action<T>(__ => a.Invoke());
			}

			return new Action<T>(t =>
			{
				a.Invoke();
				b.Invoke(t);
			});
		}


        /// <summary>
        /// Unlike the overloads above, this is not an extension method and does no null checks, so
        /// both actions must be non-null.
        /// </summary>
        public static Action<T, U> Concat<T, U>(Action<T, U> first, Action<T, U> second)
        {
            return new Action<T, U>((t, u) =>
            {
                first.Invoke(t, u);
                second.Invoke(t, u);
            });
        }
    }
}
