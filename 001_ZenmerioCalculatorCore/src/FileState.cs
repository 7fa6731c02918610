#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Whether a file exists or once existed in the current application.
    /// </summary>
    public enum FileState
    { DoesNotExist, Exists, Deleted, Replaced }
}
