/*
 * Horizontal alignment choices: left, center, or right.
 */
namespace Zenmerio.Common
{
    public enum HorizontalAlignmentEnum
    {
        Left, Center, Right
    }
}
