/*
 * Window context with a hook run after startup.
 */
namespace Zenmerio.Common
{
    public interface IWindowContext
    {
        void PostStartup();
    }
}
