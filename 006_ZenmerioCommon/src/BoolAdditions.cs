using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	public static class BoolAdditions
	{
		/// <summary>
		/// The value itself; a constant condition passed through here does not make the compiler
		/// warn of unreachable code.
		/// </summary>
		public static bool HideCompilerWarnings(this bool value)
		{
			return value;
		}

		/// <summary>
		/// Stops at a breakpoint when the condition is false; gives the condition.
		/// </summary>
		public static bool AssertTrue(this bool condition)
		{
			return CommonDebug.ReturningAssert(condition);
		}

		/// <summary>
		/// Stops at a breakpoint when the value is true; gives whether it was false, as in
		/// "if (point.IsNaN().AssertFalse()) use the point".
		/// </summary>
		public static bool AssertFalse(this bool value)
		{
			return CommonDebug.ReturningAssert(!value);
		}
	}
}
