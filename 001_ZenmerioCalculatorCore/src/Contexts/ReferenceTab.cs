/*
 * Reference tab that builds a new ReferenceContext named "Reference", with a fixed second
 * argument, on every call and ignores the passed MainContext.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Tabs;
namespace Zenmerio.Calculator.Core.Contexts
{
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

    public class ReferenceTab : Tab
    {
        public override string DisplayString => "Reference";

        public override TabType TabType => TabType.Reference;

        public override IScreenContext GetRootContext(MainContext mc) => new ReferenceContext("Reference", 3485);
    }
}
