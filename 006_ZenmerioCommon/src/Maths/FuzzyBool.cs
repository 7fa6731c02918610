/*
 * Three-valued truth: False is 0, True is 1, and Maybe is undecided.
 */
namespace Zenmerio.Common.Maths
{
    public enum FuzzyBool
    {
        False,
        True,
        Maybe
    }
}
