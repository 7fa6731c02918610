/*
 * Builds two web screens from bundled HTML resources. The Mac app page is read through the
 * calculator resource provider and gets a fixed title. The URL scheme page is read through the
 * platform app's provider and gets no titles.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    public static class SpecificWebScreenContexts
    {
        #region App store about screen
        public const String AboutMacAppTitle = "Mac version";

        public static WebScreenContext AboutMacApp()
        {
            return WebScreenContexts.FromResourceFile("Html.Platforms.MacAppStore.html",
                AppType.Current.GetCalculatorResourceProvider(),
                AboutMacAppTitle);
        }
        #endregion

        #region Url scheme
        public static WebScreenContext UrlScheme()
        {
            return WebScreenContexts.FromResourceFile("Html.UrlScheme.html",
                PlatformApp.Current.ResourceProvider);
        }
        #endregion
    }
}
