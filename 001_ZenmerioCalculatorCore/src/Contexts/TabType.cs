namespace Zenmerio.Calculator.Core.Contexts
{
	/// <summary>
	/// Byte-backed, so at most 256 values; Test is the last one.
	/// </summary>
	public enum TabType : byte
	{
		Calculator,
		DaysBetweenDates,
		Equations,
		Graph,
		PolynomialSolver,
		Reference,
		Table,
		Settings,
		TriangleSolver,
		Data,
		Test
	}
}
