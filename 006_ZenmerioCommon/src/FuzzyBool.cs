namespace Zenmerio.Common
{
    /// <summary>
    /// Three-valued result; Maybe when the answer is not known.
    /// </summary>
    public enum FuzzyBool
    {
        False,
        True,
        Maybe
    }
}
