/*
 * Equations tab whose root screen is a new EquationsTabWrapperContext on every GetRootContext
 * call. It ignores the passed MainContext and keeps the base title and ad defaults.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

    public class EquationsTab : Tab
    {
        public override string DisplayString => "Equations";

        public override TabType TabType => TabType.Equations;

        public override IScreenContext GetRootContext(MainContext mc)
        {
            IScreenContext context = new EquationsTabWrapperContext();

            return context;
        }
    }
}
