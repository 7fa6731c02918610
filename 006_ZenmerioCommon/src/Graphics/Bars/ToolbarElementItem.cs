/*
 * Toolbar item that wraps any element under a fixed name.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using System.Drawing;

    public class ToolbarElementItem : IToolbarItem {
        public IElement RootElement { get; set; }
        private string ItemName { get; set; }

        public ToolbarElementItem(IElement element, string name) {
            RootElement = element;
            ItemName = name;
        }

        public string GetItemName() {
            return ItemName;
        }

        /// <summary>
        /// Lays the element out from scratch: it clears its whole layout tree, measures it against
        /// the given size, then arranges it at exactly the measured size.
        /// </summary>
        public void ReLayout(SizeF available) {
            var element = RootElement;
            element.ClearLayoutTree(ElementChildTypes.All);
            element.Measure(available);
            var measured = element.Measured;
            element.Arrange(measured);
        }

        public void Accept(ToolbarItemVisitor visitor) {
            visitor.Visit(this);
        }
    }
}
