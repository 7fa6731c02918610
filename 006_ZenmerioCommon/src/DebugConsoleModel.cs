/*
 * Pairs a list of debug console lines with a line offset. The default instance wraps the
 * CommonDebug console line list with an offset of 0.
 */
using System.Collections.Generic;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	public class DebugConsoleModel
	{
		public List<AttributedString> DebugLines { get; set; }

		public float LineDelta { get; set; }
		public DebugConsoleModel (List<AttributedString> lines, float lineDelta)
		{
			DebugLines = lines;
			LineDelta = lineDelta;
		}
	}
	public static class DebugConsoleModels
	{
		/// <summary>
		/// Built once, holding whatever list CommonDebug.DebugConsoleLines returned when this class
		/// was first used.
		/// </summary>
		static DebugConsoleModel _Default = new DebugConsoleModel (CommonDebug.DebugConsoleLines, 0);
		public static DebugConsoleModel Default {
			get { return _Default; }
		}
	}
}
