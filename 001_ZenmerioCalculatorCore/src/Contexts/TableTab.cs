using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// A tab with a fixed title and tab type. Every call to GetRootContext builds a fresh
    /// TableContext on the window model of the main context's calculator.
    /// </summary>
    public class TableTab : Tab
    {
        public TableTab() {}

        public override string DisplayString
        {
            get { return "Table"; }
        }

        public override TabType TabType
        {
            get { return TabType.Table; }
        }

        public override IScreenContext GetRootContext(MainContext mc)
        {
            return new TableContext(mc.CalculatorContext);
        }
    }
}
