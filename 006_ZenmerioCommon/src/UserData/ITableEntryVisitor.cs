/*
 * Computes a TOutput from a table entry, with one overload per entry kind.
 */
namespace Zenmerio.Common.UserData
{
    public interface ITableEntryVisitor<TOutput>
    {
        TOutput Visit(IDefaultTableEntry entry);
        TOutput Visit(KeyValueTableEntry entry);
    }
}
