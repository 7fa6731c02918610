/*
 * Shows its content over a black background at alpha 128 of 255, about half opacity. The content
 * is laid out with the FillingCenter strategy. Every touch begin, move and end returns true,
 * whatever the touch locations.
 */
#region
using System.Collections.Generic;
using System.Drawing;
#endregion
namespace Zenmerio.Common.Graphics
{
    public class DimmingElement : ChildedElement<IElement>
    {
        public DimmingElement(IElement parent, IElement content) : base(parent, content)
        {
            this.SetBackgroundColor(Color.FromArgb(128, Color.Black));
            // Replaces the TightlyWrappingCenter default that the base constructor set.
            this.MeasureArrangeStrategy = FamilyMeasureStrategies1.FillingCenter;
        }

        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            return true;
        }

        public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            return true;
        }
        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            return true;
        }


    }
}
