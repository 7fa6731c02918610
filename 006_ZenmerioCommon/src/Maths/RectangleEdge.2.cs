/*
 * The four sides of a rectangle, numbered 0 to 3 as Left, Top, Right, Bottom.
 */
namespace Zenmerio.Common.Maths
{
    public enum RectangleEdge
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
