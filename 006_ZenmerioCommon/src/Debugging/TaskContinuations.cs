/*
 * Makes a task continuation. When the task faulted, the exception's debug text goes into
 * CommonDebug.DebugString only if that string is empty, so the earliest stored failure is kept.
 */
using System;
using System.Threading.Tasks;

namespace Zenmerio.Common.Debugging
{
public static class TaskContinuations
{
    public static Action<Task> AppendExceptionsToDebugString()
    {
        return delegate(Task task)
        {
            if (task.IsFaulted)
            {
                string exceptionString = task.Exception.EverythingDebugString();
                if (CommonDebug.DebugString.IsNullOrEmpty())
                {
                    CommonDebug.DebugString = exceptionString;
                }
            }
        };
    }
}

}
