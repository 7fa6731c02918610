namespace Zenmerio.Common
{
    /// <summary>
    /// Where an IReversibleReset object stands relative to its defaults.
    /// </summary>
    public enum ReversibleResetState
    {
        DefaultValues,
        CanReset,
        CanUnreset,
        /// <summary>
        /// The names other callers give: settings changed (CanReset), just reset and can be undone
        /// (CanUnreset).
        /// </summary>
        ChangedSettings = CanReset, AlreadyReset = CanUnreset, ALREADY_RESET = CanUnreset
    }
}
