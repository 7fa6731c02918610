using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
	class TableTab : GenericCalculatorTab
	{
		public override string DisplayString => "Table";

		public override TabType TabType => TabType.Table;

		public override Common.Contexts.IScreenContext CreateRootCalculatorContext(CalculatorWindowContext mc)
		{
			// The as-cast gives null when the window does not implement IGetWindowModel.
			return new TableContext(mc as IGetWindowModel);
		}
	}
}
