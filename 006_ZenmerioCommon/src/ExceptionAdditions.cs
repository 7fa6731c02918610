using System;
using System.Text;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	public static class ExceptionAdditions
	{
		/// <summary>
		/// The type, message and stack trace of the exception and of each inner exception.
		/// </summary>
		public static string EverythingDebugString(this Exception e)
		{
			var builder = new StringBuilder();
			for (var current = e; current != null; current = current.InnerException)
			{
				if (current != e)
				{
					builder.AppendLine("Inner exception:");
				}
				builder.AppendLine(current.GetType().FullName + ": " + current.Message);
				if (current.StackTrace != null)
				{
					builder.AppendLine(current.StackTrace);
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Says at the catch that the exception is meant to be dropped; nothing is logged.
		/// </summary>
		public static void Ignore(this Exception e)
		{
		}

		/// <summary>
		/// Records the exception among the recent operations and goes on.
		/// </summary>
		public static void LogAndIgnore(this Exception e)
		{
			CommonDebug.RecordOperation("Ignoring exception", e?.GetType().Name, e?.Message);
		}

		public static void LogAndBreak(this Exception e)
		{
			CommonDebug.WriteLine(e.EverythingDebugString());
			CommonDebug.NoteException(e);
		}

		/// <summary>
		/// The platform's handler for caught exceptions; startup sets it to the operating system's
		/// HandleException.
		/// </summary>
		public static Action<Exception> OSExceptionHandler { get; set; }

		/// <summary>
		/// Hands a caught exception to the platform; before startup it is logged here.
		/// </summary>
		public static void HandleViaOS(this Exception e)
		{
			var handler = OSExceptionHandler;
			if (handler != null)
			{
				handler(e);
			}
			else
			{
				e.LogAndBreak();
			}
		}
	}
}
