/*
 * Provides one shared debug console screen, built once from the default console model.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Common.Contexts {
    public static class DebugConsoleContexts {
        public static DebugConsoleContext Default { get; } = new DebugConsoleContext(DebugConsoleModels.Default);

    }
}
