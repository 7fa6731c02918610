/*
 * Which mechanism supplies the back button, or that none exists.
 */
namespace Zenmerio.Common
{
    public enum BackButtonType
    {
        OsProvided,
        Toolbar,
        TitleBar,
        OnScreen,
        NoBackButton
    }
}
