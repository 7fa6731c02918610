using Zenmerio.Common.Graphics;
using Splat;
using System.Drawing;

namespace Zenmerio.Common
{
    /// <summary>
    /// Draws stuff.
    /// </summary>
    public abstract class Drawer : IDrawer
    {
        /// <summary>
        /// Draws the associated Model into the given Graphics in the
        /// given Rectangle.  Adds graphics commands to the Graphics to implement the
        /// drawing.
        /// </summary>
        public abstract bool Draw(GraphicsContext g, System.Drawing.RectangleF rect, IDrawerModel model);

        /// <summary>
        /// Returns the actual rectangle that would be affected if you called Draw using the
        /// same Rectangle.
        /// </summary>
        public abstract System.Drawing.RectangleF GetDrawingBounds(System.Drawing.RectangleF available, IDrawerModel model);

        /// <summary>
        /// Returns the size for the given Rectangle, unadjusted by the rectangle bias.
        /// </summary>
        public abstract SizeF DoUnadjustedMeasure(SizeF internalAvailable, IDrawerModel model);

        /// <summary>
        /// Holds no state; drawing and measuring come from the abstract members, each of which
        /// receives the model as an argument rather than keeping it.
        /// </summary>
        public Drawer()
        {
        }

    }
}
