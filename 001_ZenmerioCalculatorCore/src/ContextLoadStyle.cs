#region Using directives

using System;

#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Enum to tell listview to load a context synchronously or asynchronously.
    /// </summary>
    public enum ContextLoadStyle
    {
        Synchronous,
        /// <summary>
        /// Begins loading at once instead of waiting for the list view to call the load manager.
        /// </summary>
        AsynchronousStartImmediately,
        /// <summary>
        /// Wait for list view to call load manager
        /// </summary>
        AsynchronousStartLater,
    }
}
