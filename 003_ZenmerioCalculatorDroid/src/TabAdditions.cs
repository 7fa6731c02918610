/*
 * Maps each tab type to a fixed Android resource id, with -1 for types it does not list.
 */
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Droid
{
	public static class TabAdditions
	{
		public static int AndroidResourceID(this TabType tabType)
		{
			switch (tabType)
			{
				case TabType.AboutTab:
					return 2130837591;
				case TabType.FundamentalConstantsTab:
					return 2130837623;
				case TabType.ConversionTab:
					return 2130837624;
				case TabType.FundamentalParticleReferenceTab:
					return 2130837652;
				case TabType.MolecularTab:
				// Molecular and compound interest tabs share one id.
				case TabType.CompoundInterestTab:
					return 2130837653;
				case TabType.MoreTab:
					return 2130837657;
				case TabType.ProductSelectionTab:
					return 2130837649;
				case TabType.ElectronTab:
					return 2130837622;
				case TabType.StatisticalErrorPropagationTab:
				// These three types share one id.
				case TabType.CalculatorTab:
				case TabType.Calculator:
					return 2130837655;
				// Any tab type added later also falls here unless it is given a case.
				default:
					return -1;
			}
		}
	}
}
