/*
 * Loads the object's state from the database.
 */
namespace Zenmerio.Common
{
    public interface ILoad
    {
        void LoadFromDB();
    }
}
