using System;
using System.Threading.Tasks;

namespace Zenmerio.Common
{
   public static class TaskAdditions
   {
      /// <summary>
      /// Really doesn't do anything; just marks the task as "pleasedon'tawaitme", so the compiler won't complain.
      /// </summary>
      public static void DoNotAwait(this Task task)
      {
      }

      /// <summary>
      /// The continuation runs only on RanToCompletion. Faulted and canceled tasks go to
      /// HandleError without the exception. The continuation task is not returned, so it cannot be
      /// awaited.
      /// </summary>
      public static void ContinueWith<T>(this Task<T> task, Action<Task<T>> continuation, ErrorHandling errorHandling, bool synchronous = false)
      {
         // With ExecuteSynchronously, the continuation runs on the thread that completes the task.
         var options = synchronous ? TaskContinuationOptions.ExecuteSynchronously : TaskContinuationOptions.None;

         task.ContinueWith(t =>
         {
            if (t.Status == TaskStatus.RanToCompletion)
            {
               continuation(t);
            }
            else
            {
               errorHandling.HandleError();
            }
         }, options);
      }

      /// <summary>
      /// Given a lambda in the form of () => someTask, this will start someTask if it has not been started yet. By contrast, just calling the lambda might leave the task unstarted.
      /// </summary>
      public static Task<T> ReallyRun<T>(Func<Task<T>> makeTask)
      {
         var task = makeTask();

         // Created means a task was constructed but never started.
         if (task.Status == TaskStatus.Created)
         {
            task.Start();
         }

         return task;
      }

      public static bool IsAnyCompleted(this TaskStatus status)
      {
         // These are the three final states, the same set Task.IsCompleted covers.
         return status == TaskStatus.RanToCompletion || status == TaskStatus.Canceled || status == TaskStatus.Faulted;
      }

      public static TResult ResultOrDefault<TResult>(this Task<TResult> task)
      {
         // This never blocks. IsCompleted is also true for faulted and canceled tasks, whose
         // Result rethrows.
         return task.IsCompleted ? task.Result : default(TResult);
      }
   }
}
