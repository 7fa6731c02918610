using Drawing = System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics.Nailing
{
	/// <summary>
	/// Describes how to "nail" a rectangle to its parent. That is, if a rectangle has nail (1, 2) (x and y may differ), 
	/// then the point at (rect.width, 2 * rect.height) will be placed at the parent's right edge, 2 times as high as the parent is tall.
	/// If x=1 and y=2, that would result in the entire rectangle being placed *below* the parent's desired baseline by a distance of rect.Height.
	/// </summary>
	public class Nail
	{
		public Nail ( )
		{
		}

		/// <summary>
		/// The factor of the parent's rectangle. For example, superscript nails to the parent's superscript placement.
		/// </summary>
		public Drawing.PointF ParentProportions { get; set; }
		/// <summary>
		/// The factor of the child's rectangle. For example, the subscript of the superscript nails to the child's baseline.
		/// </summary>
		public Drawing.PointF ChildProportions { get; set; }
		/// <summary>
		/// The amount by which the child gets to move around from the given nails, measured in parent's font size.
		/// Subscript and superscript should not move around. Root expressions SHOULD be able to keep their bar above their 
		/// contents while moving horizontally.
		/// </summary>
		public Drawing.PointF DeltaXYParentFontProportion { get; set; }

		public Nail(Drawing.PointF parent, Drawing.PointF child, Drawing.PointF font )
		{
			this.ParentProportions = parent;
			this.ChildProportions = child;
			this.DeltaXYParentFontProportion = font;
		}

    }
}
