namespace Zenmerio.Common.UserData
{
    /// <summary>
    /// Marks an entry of a DefaultTable, whatever its id type.
    /// </summary>
    public interface IDefaultTableEntry
    {
    }
}
