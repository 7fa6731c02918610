/*
 * An application type used for front-end testing. It answers the app-type queries with fixed
 * values: pro version, no ads, and the front-end-test family and tab context. At startup on any
 * thread it first queues the startup images for async-only loading and then runs the base startup.
 * When a window context has finished loading, the calculator is created in it through the shared
 * CalculatorAppType helper.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Tabs;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core
{
    internal class FrontEndTestAppType : CalculatorFamilyAppType
    {
        public FrontEndTestAppType()
        {
        }

        #region IAppType Members

        public override bool IsProVersion
        {
            get { return true; }
            // Writes are discarded, so reading the value always gives true.
            set { CommonDebug.Ignore(value); }
        }

        public override void WindowContextIsLoaded(IWindowContext window)
        {
            CalculatorAppType.CreateCalculatorInLoadedWindowContext(window);
        }

        public override CalculatorFamilyAppEnum GetWhichCalculatorFamilyApp()
        {
            return(CalculatorFamilyAppEnum.FrontEndTest);
        }

        public override string GetCapitalizedAppName() { return("Front end test"); }

        /// <summary>
        /// The custom order list is ignored. The same fixed tab context is always returned.
        /// </summary>
        public override TabContext CreateTabContext(List<string> a)
        {
            return(TabContexts.FrontEndTest);
        }

        public override void MainThreadStartup(IWindowContext mc, object droidContext)
        {
            base.MainThreadStartup(mc, droidContext);
        }

        public override FuzzyBool HasAds()
        {
            return(FuzzyBool.No);
        }

        public override void AnyThreadStartup(IWindowContext mc, object platformContext)
        {
            // The images are requested before the base startup, with the async-only load style.
            CalculatorAppType.LoadStartupImages(BitmapLoadStyleArrays.AsyncOnly);
            base.AnyThreadStartup(mc, platformContext);
        }
        #endregion
    }
}
