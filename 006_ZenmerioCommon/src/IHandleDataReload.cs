/*
 * Notified when its data should be reloaded.
 */
namespace Zenmerio.Common
{
    public interface IHandleDataReload
    {
        void HandleDataReload();
    }
}
