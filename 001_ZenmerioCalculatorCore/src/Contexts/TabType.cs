namespace Zenmerio.Common.Graphics.Tabs
{
	/// <summary>
	/// Byte-backed, so at most 256 values; new tab kinds go after Test so stored numbers stay stable.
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
		Test,
		File,
		LinearSystemSolver,
		Affine,
		Linear,
		CalculatorAppList,
		DeveloperMode,
		Unknown,
		/// <summary>
		/// The one tab that wraps a lone screen (SingleTabContexts, TabBarStates).
		/// </summary>
		Single,
		OLD_DEPRECATED_TAB_DEBUG,
		HELP,
		PROMOTE,
		/// <summary>
		/// Tab kinds that TabAdditions gives icons for (2130837591 ...).
		/// </summary>
		AboutTab, FundamentalConstantsTab, ConversionTab, FundamentalParticleReferenceTab, MolecularTab, CompoundInterestTab,
		MoreTab, ProductSelectionTab, ElectronTab, StatisticalErrorPropagationTab, CalculatorTab
	}
}
