namespace Zenmerio.Common
{
    /// <summary>
    /// Target of a save request: none, table, or disk.
    /// </summary>
    public enum SaveRequestType
    {
        None,
        ToTable,
        ToDisk
    }
}
