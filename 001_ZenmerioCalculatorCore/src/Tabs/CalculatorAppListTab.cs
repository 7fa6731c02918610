/*
 * Defines the tab that lists calculator apps, labelled "Calculator apps"; each request for its
 * root screen creates a new CalculatorAppListContext.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
	public class CalculatorAppListTab : Tab
	{
		public CalculatorAppListTab() : base()
		{

		}

		public override TabType TabType => TabType.CalculatorAppList;

		protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc) => new Zenmerio.Calculator.Core.Contexts.CalculatorAppListContext();

        public override string DisplayString => "Calculator apps";
	}
}
