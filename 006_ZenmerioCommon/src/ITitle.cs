/*
 * Supplies title bar information, optionally trying harder.
 */
namespace Zenmerio.Common
{
    public interface ITitle
    {
        TitleBarInfo GetTitleBarInfo(bool tryHard);
    }
}
