/*
 * Abstract base for turning a screen context into a bar model.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using Contexts;

    public abstract class BarModelFactory {
        public abstract IBarModel CreateBarModel(IScreenContext context);
    }
}
