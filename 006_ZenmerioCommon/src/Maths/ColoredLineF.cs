/*
 * A LineF that also carries a Color. Each constructor hands its geometry to the matching LineF
 * constructor and stores the colour, which stays changeable through its setter.
 */
using System.Drawing;

namespace Zenmerio.Common.Maths
{
    public class ColoredLineF : LineF
    {
        public ColoredLineF(LineF line, Color color) : base(line)
        {
            this.Color = color;
        }

        public ColoredLineF(PointF p, PointF q, Color color) : base(p, q)
        {
            this.Color = color;
        }

        public ColoredLineF(float x1, float y1, float x2, float y2, Color color) : base(x1, y1, x2, y2)
        {
            this.Color = color;
        }

        public Color Color
        {
            get;
            set;
        }
    }
}
