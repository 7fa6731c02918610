/*
 * Holds a global flag that Settings sets after each dictionary operation.
 */
namespace Zenmerio.Calculator.Core {
public static class SettingsState {

    public static bool SettingsAreLoaded { get; set; }

}
}
