/*
 * Called back by ITableInfo.Accept; the generic overload recovers a default table's id type.
 */
namespace Zenmerio.Common.UserData
{
    public interface ITableInfoVisitor
    {
        void Visit<TId>(DefaultTableInfo<TId> info);
        void Visit(KeyValueTableInfo info);
    }
}
