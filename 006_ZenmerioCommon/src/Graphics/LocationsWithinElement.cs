/*
 * Bundles an element with a list of points and forwards touch events for those points to that
 * element. Each extension method passes the whole Points list to the element's matching Touches
 * method and returns its result, except TouchesCancelled, which returns nothing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public class LocationsWithinElement
    {
        public List<PointF> Points { get; set; }
        public IElement Element { get; set; }
        public LocationsWithinElement(IElement element, List<PointF> points)
        {
            Element = element;
            // The list passed in is stored by reference, so later changes by the caller show
            // through Points.
            Points = points; 
        }

        /// <summary>
        /// Wraps the single point in a new one-item list.
        /// </summary>
        public LocationsWithinElement(IElement element, PointF point) : this(element, new List<PointF>{point})
        {
            
        }
    }

    public static class LocationsWithinElementAdditions
    {
        public static bool TouchesBegan(this LocationsWithinElement locations)
        {
            return locations.Element.TouchesBegan(locations.Points); 
        }

        public static bool TouchesMoved(this LocationsWithinElement locations)
        {
            return locations.Element.TouchesMoved(locations.Points);
        }

        public static bool TouchesEnded(this LocationsWithinElement locations)
        {
            return locations.Element.TouchesEnded(locations.Points);
        }

        public static void TouchesCancelled(this LocationsWithinElement locations)
        {
             locations.Element.TouchesCancelled(locations.Points);
        }
    }
}
