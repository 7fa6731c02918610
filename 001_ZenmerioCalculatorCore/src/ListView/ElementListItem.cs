/*
 * List item that wraps an element which already exists; CreateElement hands back that same
 * instance on every call instead of building a new one.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ElementListItem : AbstractListItem
    {
        public ElementListItem(IElement element)
        {
            Element = element;
        }

        public IElement Element
        {
            get;
            set;
        }

        public override IElement CreateElement()
        {
            var rtn = Element;
            return rtn;
        }
    }
}
