namespace Zenmerio.Calculator.Core.Functions
{
    /// <summary>
    /// Continuity kinds; the Boolean ones apply only to Boolean functions.
    /// </summary>
    public enum ContinuityType
    {
        // Available for all functions
        Constant,
        Continuous,
        MaybeNotContinuous,
        /// <summary>
        /// The first level that is not known to be continuous; the levels below it are.
        /// </summary>
        Discontinuous = MaybeNotContinuous,

        // Available for Boolean functions only
        BooleanOpen,
        BooleanClosed,
        BooleanUnknown,
        BooleanNegating,
        BooleanOpenOfClosed,
        BooleanClosedOfOpen,

        /// <summary>
        /// Marks a parse error, not a real kind of continuity.
        /// </summary>
        ParseError
    }
}
