/*
 * Data-less toolbar item that visitors receive through its own overload.
 */
namespace Zenmerio.Common.Graphics.Bars {
    public class ToolbarSpaceItem : IToolbarItem {
        public void Accept(ToolbarItemVisitor visitor) {
            visitor.Visit(this);
        }
    }
}
