/*
 * Shared single instances of the list-screen and do-nothing action managers, created once when the
 * class is first used.
 */
namespace Zenmerio.Common.Actions
{
    public static class ActionManagers
    {
        public static IActionManager ListScreen { get; } = new ListScreenActionManager();
        public static IActionManager None { get; } = new NoActionManager();
    }
}
