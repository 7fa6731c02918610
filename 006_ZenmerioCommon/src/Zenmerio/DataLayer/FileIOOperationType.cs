namespace Zenmerio.DataLayer
{
    /// <summary>
    /// What a queued FileIOOperation does: nothing but run its completion, read the file, or write it.
    /// </summary>
    public enum FileIOOperationType
    {
        None,
        Load,
        Save,
    }
}
