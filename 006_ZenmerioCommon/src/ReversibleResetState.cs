namespace Zenmerio.Common
{
    /// <summary>
    /// Where an IReversibleReset object stands relative to its defaults.
    /// </summary>
    public enum ReversibleResetState
    {
        DefaultValues,
        CanReset,
        CanUnreset
    }
}
