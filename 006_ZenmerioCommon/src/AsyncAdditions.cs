/*
 * Runs an async function on the thread pool and hands its result to a callback without awaiting;
 * the caller gets no task, and a faulted task surfaces when the continuation reads t.Result.
 */
using System;
using System.Threading.Tasks;

namespace Zenmerio.Common
{
	/// <summary>
	/// Fire and Forget series of asynchronous functions
	/// </summary>
	public static class AsyncAdditions
	{
		static void FireAndForgetInternal<T> (Func<Task<T>> task, Action<T> completion)
		{
			Task.Run (task)
			    .ContinueWith(t => completion (t.Result), ErrorHandling.BreakPoint, true);
		}

        
		public static void FireAndForget<T>(this Func<Task<T>> task, Action<T> completion, bool forceThreadSwitch = false)
		{
			// The flag reaches the continuation inverted, as the last argument false instead of
			// true.
			if (forceThreadSwitch)
			{
				Task.Run (task)
				    .ContinueWith(t => completion (t.Result), ErrorHandling.BreakPoint, false);
			}
			else
			{
				FireAndForgetInternal (task, completion);
			}
		}
	}
}
