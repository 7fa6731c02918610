/*
 * Extends IElement with settable values for its parent's scroll direction and the size used to
 * judge scrolling.
 */
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Graphics
{
    public interface IScrollContentElement : IElement
    {
        ScrollDirection ParentScrollDirection { get; set; }

        SizeF ParentSizeForIsScrolling { get; set; }

    }
}
