/*
 * Exposes one shared TabbedWindowContext, built from AppType.Current during static initialization.
 */
namespace Zenmerio.Common
{
    public static class WindowContexts
    {
        public static TabbedWindowContext Boring { get; } = new TabbedWindowContext( AppType.Current );
    }
}
