/*
 * Reports whether editing is currently active.
 */
namespace Zenmerio.Common
{
    public interface IGetEditing
    {
        bool GetEditing();
    }
}
