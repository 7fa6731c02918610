/*
 * Vertical alignment choices, including baseline alignment.
 */
namespace Zenmerio.Common
{
    public enum VerticalAlignmentEnum
    {
        Baseline, Top, Center, Bottom
    }
}
