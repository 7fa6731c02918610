using System.Collections.Generic;

namespace Zenmerio.Common.UserData
{
    /// <summary>
    /// A table of a table group, whatever its entry type: what the caches and stores ask of it.
    /// </summary>
    public interface ITable
    {
        string GetName();
        int RowCount();
        ITable CloneTable();
        Dictionary<string, object> ToDictionary(bool recursively);
        void Load(Dictionary<string, object> loadMe, bool hard);
    }
}
