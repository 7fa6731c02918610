/*
 * Defines one tab type for both cat transformation modes. The Affine flag picks the label
 * ("Affine" or "Linear"), the tab type, and the flag passed to each new TransformTheCatContext.
 * The window context is cast with as, so a context that does not implement IGetWindowModel reaches
 * the screen as null.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core.Tabs
{
    class TransformTheCatTab : Tab
    {
        public TransformTheCatTab(bool affine) {
            Affine = affine;
        }

        public bool Affine { get; set; }

        public override string DisplayString
            => Affine
            ? "Affine"
            : "Linear";

        public override TabType TabType
            => Affine
            ? TabType.Affine
            : TabType.Linear;

        protected override IScreenContext DoGetRootContext(ITabbedWindowContext mc) {
            var a = Affine;
            return new TransformTheCatContext(mc as IGetWindowModel, a);
        }
    }
}
