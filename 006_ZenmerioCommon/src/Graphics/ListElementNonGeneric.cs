/*
 * Fixes the generic list element's item type to IElement, passing both constructors' arguments
 * straight to the generic base.
 */
using Newtonsoft.Json;

namespace Zenmerio.Common.Graphics
{
    public class ListElement : ListElement<IElement>
    {
        public ListElement(IElement parent, ListElement cloneMe) : base(parent, cloneMe)
        {
        }

        public ListElement(IElement parent) : base(parent)
        {
        }
    }
}
