namespace Zenmerio.DataLayer
{
    /// <summary>
    /// What a queued file operation does; None only runs its completion in turn.
    /// </summary>
    public enum FileIOOperationType
    {
        None,
        Load,
        Save
    }
}
