namespace Zenmerio.Common
{
    /// <summary>
    /// Three-valued result; Maybe when the answer is not known.
    /// </summary>
    public enum FuzzyBool
    {
        False,
        True,
        Maybe,
        /// <summary>
        /// The names other callers give the same three values (a wrapper with no truth value answers Null).
        /// </summary>
        Yes = True, No = False, Null = Maybe, Indeterminate = Maybe
    }
}
