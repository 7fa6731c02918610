/*
 * Double-dispatch base: each toolbar item's Accept calls the Visit overload for its own type.
 */
namespace Zenmerio.Common.Graphics.Bars {
    public abstract class ToolbarItemVisitor {
        public abstract void Visit(ToolbarButtonModel button);
        public abstract void Visit(ToolbarSpaceItem space);
        public abstract void Visit(ToolbarElementItem item);
    }
}
