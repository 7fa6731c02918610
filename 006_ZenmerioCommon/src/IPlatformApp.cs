/*
 * Per-platform application services: startup work on the main thread and on any thread, app name
 * and contact address, bitmap paths for tabs, purchase content and app store contact, file and
 * autosave store creation, extra tabs, resources, crash reporting, post-startup tasks, and
 * building the main window context.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.UserData;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Common
{
    public interface IPlatformApp
    {
        void MainThreadStartup(AppType app, IWindowContext mc, object platformContext);
        void AnyThreadStartup(AppType app, IWindowContext mc, object platformContext);
        string GetContactEmail();
        string GetCapitalizedAppName();
        string GetBitmapPath(Tab tab);
        IScrollContentElement GetPurchaseContentElement(ScrollElement parent, IPurchaseScreenContext purchaseContext);
        void AttemptToContactAppStore();
        IStore CreateFileStore(string contextName, bool needToLoad);
        IStore CreateAutosaveStore(int windowIndex);
        IEnumerable<Tab> GetAdditionalTabs();
        bool CouldProUpgrade();
        ResourceProvider ResourceProvider { get; }
        void LaunchPostStartupTasks(IWindowContext context);
        /// <summary>
        /// Receives the autosave store and the initial load store as separate arguments, along with
        /// the table cache and the main settings target.
        /// </summary>
        IWindowContext CreateMainContext(IStore autosaveStore, IStore initialLoadStore, ITableCache tables, DictionaryOperationTarget mainSettings);
        void SetupCrashReporting();
        void PreStartup();
        ScreenElementMetadata GetDefaultScreenElementMetadata();
    }
}
