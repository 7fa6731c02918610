/*
 * Button model usable as a toolbar item. Visitors reach it through its own Visit overload. Its
 * name is the override when one is set, otherwise its attributed title's text, which can be null.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using System;

    using Splat;

    public class ToolbarButtonModel : ButtonModel, IToolbarItem {
        public string BarItemNameOverride { get; set; }

        public ToolbarButtonModelType ModelType { get; set; }

        public void Accept(ToolbarItemVisitor visitor) {
            visitor.Visit(this);
        }

        public string GetItemName() {
            return BarItemNameOverride ?? AttributedText?.Text;
        }


        public Func<IBitmap> BitmapGetter { get; set; }
    }
}
