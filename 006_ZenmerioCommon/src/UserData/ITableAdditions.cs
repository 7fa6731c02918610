/*
 * Builds an empty table object for a table description by sending the description through a
 * TableConstructorVisitor, which picks the table class.
 */
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Common.UserData
{
    public static class ITableAdditions
    {

        public static ITable FromInfo(this ITableInfo info)
        {
            var visitor = new TableConstructorVisitor();
            info.Accept(visitor);
            var result = visitor.GetResult();
            return result;
        }
    }
}
