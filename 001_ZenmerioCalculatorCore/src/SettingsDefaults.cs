/*
 * Picks default settings values from the platform. A device that generally uses a mouse always
 * gets the wide portrait keyboard, and otherwise the screen type decides: computer gives wide,
 * tablet gives medium, and phone or any other type gives thin.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
static class SettingsDefaults
{
    public static KeyboardWidth GetDefaultPortraitKeyboardMode() {
        KeyboardWidth mode;
        if(WJOperatingSystem.Current.GenerallyUsesMouse()) {
            mode = KeyboardWidth.Wide;
        }
        else {
            switch(AppEnvironment.GetScreenType()) {
                case ScreenType.Computer:
                    mode = KeyboardWidth.Wide;
                    break;
                case ScreenType.Tablet:
                    mode = KeyboardWidth.Medium;
                    break;
                case ScreenType.Phone:
                default:
                    mode = KeyboardWidth.Thin;
                    break;
            }
        }
        return mode;
    }
    /// <summary>
    /// The default tab bar type is text, whatever the platform.
    /// </summary>
    public static TabBarTabType GetDefaultTabBarType() {
        return TabBarTabType.Text;
    }

}
}
