/*
 * Supplies the implementer's window context.
 */
namespace Zenmerio.Common
{
    public interface IGetWindowContext
    {
        IWindowContext GetWindowContext();
    }
}
