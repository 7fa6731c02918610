
/*
 * Contract for any object that can return the current Settings.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IGetSettings
    {
        Settings GetSettings();
    }
}
