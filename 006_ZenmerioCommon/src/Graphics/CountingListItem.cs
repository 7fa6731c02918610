/*
 * A list item whose raw element is a CountingElement, with getters that read that element's
 * counters.
 */
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Common.Graphics
{
public class CountingListItem : ListItem
{
    public CountingListItem()
    {
    }

    public override IElement CreateRawElement(IElement parent)
    {
        CountingElement result = new CountingElement(parent);
        return result;
    }

    /// <summary>
    /// Returns null when the item has no element yet, or when FirstDescendant finds no
    /// CountingElement under it.
    /// </summary>
    public CountingElement GetCountingElement()
    {
        IElement existing = GetExistingElement();
        if (existing==null)
        {
            return null;
        }
        return existing.FirstDescendant<CountingElement>();
    }

    public int GetMeasureCount()
    {
        // A missing element reads as 0 in every getter, so "not built" and "never measured" look
        // the same.
        CountingElement e = GetCountingElement();
        if (e!=null)
        {
            return e.MeasureCount;
        }
        return 0;
    }

    public int GetArrangeCount()
    {
        CountingElement e = GetCountingElement();
        if (e!=null)
        {
            return e.ArrangeCount;
        }
        return 0;
    }

    public int GetLayoutCount()
    {
        CountingElement e = GetCountingElement();
        if (e!=null)
        {
            return e.LayoutCount;
        }
        return 0;
    }
}
}
