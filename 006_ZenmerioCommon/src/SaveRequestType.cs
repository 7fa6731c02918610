namespace Zenmerio.Common
{
    /// <summary>
    /// Target of a save request: none, table, or disk.
    /// </summary>
    public enum SaveRequestType
    {
        None,
        ToTable,
        ToDisk,
        /// <summary>
        /// The names other callers give: to the table, and to the table then to disk.
        /// </summary>
        SaveToTable = ToTable, SaveToTableAndDisk = ToDisk
    }
}
