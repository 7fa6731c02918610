using System.Collections.Generic;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.UserData;

namespace Zenmerio.Common
{
    /// <summary>
    /// Base of each platform's app (AndroidApp). The startup hooks do nothing here, so a platform
    /// overrides only the steps it needs; everything else each platform must answer itself.
    /// </summary>
    public abstract class PlatformApp : IPlatformApp
    {
        /// <summary>
        /// The platform app set at startup in AppEnvironment; null before then or when it is no
        /// PlatformApp.
        /// </summary>
        public static PlatformApp Current => AppEnvironment.PlatformApp as PlatformApp;

        public virtual void MainThreadStartup(AppType app, IWindowContext mc, object platformContext)
        {
        }

        public virtual void AnyThreadStartup(AppType app, IWindowContext mc, object platformContext)
        {
        }

        public virtual void PreStartup()
        {
        }

        public abstract string GetContactEmail();
        public abstract string GetCapitalizedAppName();
        public abstract string GetBitmapPath(Tab tab);
        public abstract IScrollContentElement GetPurchaseContentElement(ScrollElement parent, IPurchaseScreenContext purchaseContext);
        public abstract void AttemptToContactAppStore();
        public abstract IStore CreateFileStore(string contextName, bool needToLoad);
        public abstract IStore CreateAutosaveStore(int windowIndex);
        public abstract IEnumerable<Tab> GetAdditionalTabs();
        public abstract bool CouldProUpgrade();
        public abstract ResourceProvider ResourceProvider { get; }
        public abstract void LaunchPostStartupTasks(IWindowContext context);
        public abstract IWindowContext CreateMainContext(IStore autosaveStore, IStore initialLoadStore, ITableCache tables, DictionaryOperationTarget mainSettings);
        public abstract void SetupCrashReporting();
        public abstract ScreenElementMetadata GetDefaultScreenElementMetadata();
    }
}
