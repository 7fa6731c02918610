/*
 * Abstract factory for bar elements: one method builds an element for a parent, model and screen
 * context; the other also receives an existing element.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using Contexts;

    public abstract class BarElementFactory {
        public abstract IBarElement CreateBarElement(IElement parent, IBarModel model, IScreenContext context);

        public abstract IBarElement CreateOrUpdateBarElement(
            IElement parent,
            IBarModel model,
            IBarElement recycleMe,
            IScreenContext context);
    }
}
