/*
 * Returns a new toolbar element for the parent and model on every call.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using Contexts;

    public static class ToolbarElements {
        public static ToolbarElement CreateOrUpdate(
            IElement parent,
            ToolbarModel model,
            IScreenContext context,
            IBarElement recycleMe) {
            return new ToolbarElement(parent, model);
        }
    }
}
