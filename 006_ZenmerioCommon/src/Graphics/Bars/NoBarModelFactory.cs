/*
 * Model factory for the no-bar case; it returns a null model for any context.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using Contexts;

    public class NoBarModelFactory : BarModelFactory {
        public override IBarModel CreateBarModel(IScreenContext context) {
            return null;
        }
    }
}
