/*
 * Lazy walks over the element graph. Each walk runs only as far as the caller enumerates it.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics
{
    public static class ElementEnumerables
    {
        public static IEnumerable<IElement> ContentEnumerable(this IElement e)
        {
            var current = e; 
            while (current != null)
            {
                yield return current; 
                // The chain ends at the first element that does not implement IGetContentElement
                // or whose content element is null.
                current = (current as IGetContentElement)?.GetContentElement(); 
            }
        }

        public static IEnumerable<IElement> ContentThenAncestry(this IElement e)
        {
            var current = e;
            while (current != null)
            {
                yield return current;
                current = (current as IGetContentElement)?.GetContentElement();
            }

            // The ancestry starts from the original element's parent, not from the parents of its
            // content elements. A null start element yields nothing at all.
            current = e?.GetParent(); 
            while (current != null)
            {
                yield return current;
                current = current.GetParent(); 
            }


        }


/// <summary>
/// Will enumerate all the descendants of this element, followed by the element itself.
/// </summary>
public static IEnumerable<IElement> DepthFirstDescendants(this IElement e, ElementChildTypes childTypes = ElementChildTypes.AllFrontEnd)
{
    // The same childTypes filter is passed down to every level. Each level of depth adds another
    // nested iterator.
    foreach (var child in e.GetChildren(childTypes))
    {
        foreach (var grandChild in child.DepthFirstDescendants(childTypes))
        {
            yield return grandChild; 
        }
    }
    yield return e; 
}
    }

}
