/*
 * Supplies the window behind the implementer as an IWindow.
 */
namespace Zenmerio.Common
{
    public interface IGetCommonWindow
    {
        IWindow GetCommonWindow();
    }
}
