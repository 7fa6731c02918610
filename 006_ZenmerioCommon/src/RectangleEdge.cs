/*
 * Names a rectangle side, numbered clockwise from the left.
 */
namespace Zenmerio.Common
{
    public enum RectangleEdge
    {
        Left,         //0
        Top,          //1
        Right,        //2
        Bottom        //3
    }
}
