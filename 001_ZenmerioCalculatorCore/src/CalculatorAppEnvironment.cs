/*
 * Static helpers that read calculator facts from the shared app environment. They report whether
 * the current app is a pro build, which also decides complex-number support, and cast the platform
 * app and HTML helper to their calculator types.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    public static class CalculatorAppEnvironment
    {
        public static bool SupportsComplexNumbers()
        {
            return IsProCalculator();
        }
        public static bool IsProCalculator()
        {
            var appType = CalculatorFamilyAppType.CurrentCalculatorFamilyApp;
            // A null current app counts as not pro, so complex-number support is also reported as
            // false.
            var returnMe = appType != null && appType.IsProVersion;
            return returnMe;
        }

        public static IPlatformCalculatorApp GetPlatformCalculatorApp()
        {
            return AppEnvironment.PlatformApp as IPlatformCalculatorApp;
        }

        public static UnitConverterStyleInfo GetConverterStyleInfo()
        {
            return GetPlatformCalculatorApp().GetUnitConverterStyle();
        }

        public static CalculatorHTMLFunctions GetHtml()
        {
            return AppEnvironment.Html as CalculatorHTMLFunctions;
        }
    }
}
