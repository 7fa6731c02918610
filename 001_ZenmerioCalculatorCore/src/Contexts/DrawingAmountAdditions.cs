namespace Zenmerio.Calculator.Core.Contexts
{
	/// <summary>
	/// Checks on pixel amounts read from the window before rows are sized from them.
	/// </summary>
	internal static class DrawingAmountAdditions
	{
		/// <summary>
		/// A pixel amount rows can be sized from: more than zero (a window not laid out yet reports
		/// zero).
		/// </summary>
		public static bool IsSaneDrawingAmount(this int amount)
		{
			return amount > 0;
		}
	}
}
