/*
 * Supplies a window context that has tabs.
 */
namespace Zenmerio.Common
{
    public interface IGetTabbedWindowContext
    {
        ITabbedWindowContext GetTabbedWindowContext();
    }
}
