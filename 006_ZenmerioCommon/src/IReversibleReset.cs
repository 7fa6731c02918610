namespace Zenmerio.Common
{
    /// <summary>
    /// Reset that can be undone with Unreset, optionally across children.
    /// </summary>
    public interface IReversibleReset
    {
        /// <summary>
        /// Reports whether Unreset can restore the state from before Reset.
        /// </summary>
        bool CanUnreset(bool recursively);
        // Set hard=true to put any callbacks to this object should be disabled. Used (e.g., in WolframAlphaOutputBox.Reset) to mark parsed data from the current web query as unusable if a new resets happens with a different formula/query.
        void Reset(bool hard, bool recursive);
        void Unreset(bool recursive);
        //True, if reset causes no state change. Used by browser tabs to produce smarter 'Are you sure you want to close' dialog.
        bool HasDefaultState(bool recursively);
    }
}
