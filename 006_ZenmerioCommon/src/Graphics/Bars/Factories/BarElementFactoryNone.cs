/*
 * Bar element factory for the no-bar case. Both methods return null whatever they are given, so
 * callers have to handle a null element.
 */
namespace Zenmerio.Common.Graphics.Bars.Factories {
    using Contexts;

    internal class BarElementFactoryNone : BarElementFactory {
        public override IBarElement CreateBarElement(IElement parent, IBarModel model, IScreenContext context) {
            return null;
        }

        public override IBarElement CreateOrUpdateBarElement(
            IElement parent,
            IBarModel model,
            IBarElement recycleMe,
            IScreenContext context) {
            return null;
        }
    }
}
