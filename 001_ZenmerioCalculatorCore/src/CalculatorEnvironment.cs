using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// The calculator's view of the statics the app type and the platform set at startup. The app
    /// type is AppType.Current and the limits stand in AppEnvironment, so each name reads one value;
    /// only the calculator's own OperatingSystem is kept here.
    /// </summary>
    public static class CalculatorEnvironment
    {
        public static AppType AppType
        {
            get { return AppType.Current; }
            set { AppType.Current = value; }
        }

        /// <summary>
        /// The calculator's platform switches (see OperatingSystem); a platform replaces it at
        /// startup, and until then the defaults of the base class apply.
        /// </summary>
        public static OperatingSystem OperatingSystem { get; set; } = new OperatingSystem();

        public static int MaxDisplayHistorySize => AppEnvironment.MaxDisplayHistorySize;

        public static long RepeatNavigationMilliseconds => AppEnvironment.RepeatNavigationMilliseconds;

        public static ScreenType GetScreenType()
        {
            return AppEnvironment.GetScreenType();
        }

        public static void SuggestGC()
        {
            AppEnvironment.OperatingSystem.SuggestGC();
        }
    }
}
