/*
 * Startup helpers for calculator apps. They set default JSON settings, run a readiness check in
 * the background, install the calculator's output forms into the shared OutputForms registry, and
 * run the pre-startup sequence that joins environment setup, output forms and the platform app.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Resources;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core
{
    public static class CoreStartupTasks
    {
        public static void GlobalJSONSetup()
        {
            // Every later JsonConvert call that gets no explicit settings omits null-valued
            // members when it serializes.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };
        }

        public static void CheckLoadReadiness(CalculatorWindowContext mc)
        {
            // Runs on a thread-pool task and returns at once; any exception stays in the task,
            // which is discarded.
            Task.Factory.StartNew(() =>
            {
                mc.CheckLoadReadiness();
            });
        }

        public static void InjectOutputForms()
        {
            // A null Decimal marks that nothing has been installed yet, so repeated calls keep the
            // first assignment. The list is built only after all six forms are set.
            if (OutputForms.Decimal == null)
            {
                OutputForms.Decimal = CalculatorOutputForms.Decimal;
                OutputForms.Fraction = CalculatorOutputForms.RoundToFraction;
                OutputForms.MixedNumber = CalculatorOutputForms.RoundingMixedNumber;
                OutputForms.Identity = CalculatorOutputForms.Identity;
                OutputForms.String = CalculatorOutputForms.String;
                OutputForms.DegreesMinutesSeconds = new DegToDMS();
                OutputForms.CreateOutputFormList();
            }
        }

        public static void PreStartup(WJOperatingSystem os, AppType app, IPlatformApp platformApp, object platformContext)
        {
            // The environment is set up first, then the output forms, and last the platform app's
            // own pre-startup.
            AppEnvironment.PreStartup(os, app, platformApp, platformContext);
            CoreStartupTasks.InjectOutputForms();
            platformApp.PreStartup();
        }
    }
}
