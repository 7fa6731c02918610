/*
 * Extension that copies every non-global table from one table cache into another. Tables with the
 * same name are replaced, and global tables and tables found only in the target are left as they
 * are.
 */
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer;
using Zenmerio.DataLayer.UserData;
using System.Linq;

namespace Zenmerio.Calculator.Core
{
    public static class CalculatorTableCacheAdditions
    {
        public static void UpdateNonGlobal(this TableCache cache, TableCache other)
        {
            // Reference comparison skips copying a cache onto itself.
            if (cache != other)
            {
                var mine = cache.GetAllTables();
                var others = other.GetAllTables();
                var keys = others.Keys.ToList();
                foreach (var k in keys)
                {
                    if (!TableNames.IsGlobalTableName(k))
                    {
                        var theTable = others[k];
                        mine[k] = theTable;
                    }
                }
            }
        }
    }
}
