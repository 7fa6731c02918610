/*
 * Gives a native scroll element's model as an IScrollElement, or null when the model is of another
 * type.
 */
using System.Drawing;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics.Native
{
    public static class INativeScrollElementAdditions
    {
        public static IScrollElement GetScrollElement(this INativeScrollElement element)
        {
            return element.GetModel() as IScrollElement;
        }
    }
}
