/*
 * Uses the context's title bar info itself as the bar model, so a null context throws.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using Contexts;

    public class TitleBarModelFactory : BarModelFactory {
        public override IBarModel CreateBarModel(IScreenContext context) {
            return context.GetTitleBarInfo(false);
        }
    }
}
