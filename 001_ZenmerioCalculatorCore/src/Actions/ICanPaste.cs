namespace Zenmerio.Calculator.Core.Actions
{
    /// <summary>
    /// A simple interface that is used to notify view classes (before they get deleted) about whether there are items in the 
    /// pasteboard.
    /// </summary>
    public interface ICanPaste
    {
        /// <summary>
        /// Returns true if there's something in the pasteboard.
        /// </summary>
        bool CanPaste();
    }
} // End namespace Zenmerio.Calculator.Core.Actions
