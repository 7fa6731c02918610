using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Debugging
{
	/// <summary>
	/// The lines of the on-screen debug console (DebugConsoleModels.Default shows this list).
	/// </summary>
	public static partial class CommonDebug
	{
		public static List<AttributedString> DebugConsoleLines { get; } = new List<AttributedString>();

		/// <summary>
		/// Adds a line to the debug console and writes it to the log.
		/// </summary>
		public static void DebugLogToScreen(string message)
		{
			lock (DebugConsoleLines)
			{
				DebugConsoleLines.Add(new AttributedString(message));
			}
			WriteLine(message);
		}

		public static void ClearDebugConsole()
		{
			lock (DebugConsoleLines)
			{
				DebugConsoleLines.Clear();
			}
		}
	}
}
