/*
 * Saves the object's state into a table.
 */
namespace Zenmerio.Common
{
    public interface ISave
    {
        void SaveToTable();
    }
}
