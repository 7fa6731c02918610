/*
 * Runs a fixed list of background warm-up jobs after startup, starting them one at a time from a
 * timer. Launch creates the timer once, for a calculator window. Each timer callback runs
 * RunPostStartupTask, which starts the next action from PostStartupActions on a thread-pool task
 * when more than 1500 ms have passed since the previous start. The timer is dropped once every
 * action has been started. The started count, the last start time and the launched flag are
 * static, so all windows share them.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Core
{
    public static class CorePostStartupTasks
    {
        private static int NPostStartupTasksStarted = 0;
        private static DateTime LastPostStartupStartTime { get; set; }
        private static bool HaveLaunched { get; set; }

        public static void Launch(IWindowContext window)
        {
            if (!HaveLaunched)
            {
                var castWindow = window as CalculatorWindowContext;
                // HaveLaunched is set only inside this check, so a call that fails the check
                // leaves Launch able to run again.
                if (castWindow.ReturningNullCheck())
                {
                    HaveLaunched = true;

                    // The timer captures this window, so every action runs against the first
                    // window that passed the check.
                    WorkTimer = new Common.Timers.Timer(() => RunPostStartupTask(castWindow), 5000, 2000, false);
                }
            }
        }

        private static Common.Timers.Timer WorkTimer { get; set; }

        private static void RunPostStartupTask(CalculatorWindowContext window)
        {
            CommonDebug.Ignore(false.HideCompilerWarnings());
            
            // The count is read once, and the stop check below uses this value from before the
            // increment, so the timer stops on the callback after the last start. With 8 actions,
            // the callback that starts index 7 sees nStarted = 7 and keeps the timer; the next
            // callback sees 8 and stops it.
            int nStarted = NPostStartupTasksStarted;
            int nTasks = PostStartupActions.Count;

            // The gap is measured from the previous start, not from when it finished, so a slow
            // action can still be running when the next one begins.
            if (nStarted < nTasks && LastPostStartupStartTime.RawMillisecondsBeforeNow() > 1500)
            {
                // Copied into a local so the lambda captures this index rather than the counter,
                // which is incremented right after.
                int action = nStarted;
                Task.Factory.StartNew(() =>
                    {
                        // An exception thrown here ends only this task; it does not stop the timer
                        // or the later actions.
                        PostStartupActions[action].Invoke(window);
                    });
                NPostStartupTasksStarted++;
                LastPostStartupStartTime = DateTime.Now;
            }

            if (nStarted >= nTasks)
            {
                WorkTimer?.Cancel();
                WorkTimer?.Dispose();
                WorkTimer = null;
            }
        }




        /// <summary>
        /// Prepares the settings tab's root list away from the main thread. The as cast skips a tab
        /// that is not a SettingsTab. The explicit cast throws if the root is some other type,
        /// while a null root is skipped by the ?. operator.
        /// </summary>
        private static void LoadSettingsRows(CalculatorWindowContext window)
        {
            var settings = window.TabContext.Tab(TabType.Settings) as Tabs.SettingsTab;
            if (settings.ReturningNullCheck())
            {
                ((ListScreenContext)settings.GetRootContext(window))?.AnyThreadPrep();
            }
        }

        /// <summary>
        /// Takes the tab's existing root context, or builds one with the factory when the root is
        /// not a T, and then forces its content element to be created. Nothing happens when the
        /// window has no such tab. A root built by the factory is not attached to the tab here.
        /// </summary>
        private static void WarmupContext<T>(CalculatorWindowContext window, TabType tabType, Func<CalculatorWindowContext, T> factory)
            where T : class, IScreenContext
        {
            Tab tab = window.TabContext.Tab(tabType);
            if (tab != null)
            {
                T root = tab.GetRootContext(window) as T;
                if (root == null)
                {
                    root = factory(window);
                }

                if (root.ReturningNullCheck())
                {
                    // The discard keeps only the getter's side effect, which is reading the
                    // default metadata before the content element is built.
                    _ = AppEnvironment.DefaultScreenElementMetadata;
                    root.GetContentElement();
                }
            }
        }

        /// <summary>
        /// Order matters, because the timer consumes this list by index, one entry per start. The
        /// LoadAllTabs step is added only on Mac, so the count is 9 there and 8 elsewhere.
        /// </summary>
        public static IEnumerable<Action<CalculatorWindowContext>> GetPostStartupActions()
        {
            yield return (window) =>
            {
                IGetWindowModelAdditions.GetReferenceContextsViaWM(window).GetRoot(window);
            };

            if (WJOperatingSystem.Current.IsMac())
            {
                yield return (window) =>
                {
                    window.LoadAllTabs();
                };
            }

            yield return (window) =>
            {
                ((ListScreenContext)IGetWindowModelAdditions.GetReferenceContextsViaWM(window).GetRoot(window))?.AnyThreadPrep();
            };

            yield return (window) =>
            {
                ReferenceResources.ReferenceModel.Launch();
            };

            yield return (window) =>
            {
                WarmupContext(window, TabType.TriangleSolver,
                    (CalculatorWindowContext w) => Contexts.TriangleSolver.TriangleSolverContext.New(w));
            };

            yield return (window) =>
            {
                window.WarmupUnitConverterContext();
            };

            yield return (window) =>
            {
                LoadSettingsRows(window);
            };
            
            yield return (window) =>
            {
                // Builds the store, which reads the "Stats" table once; a second read here would
                // replace the datasets the user has entered since.
                IGetWindowModelAdditions.GetDatasetStoreViaWM(window);
            };

            yield return (window) =>
            {
                WarmupContext(window, TabType.Equations,
                    (w) => Contexts.SystemOfEquationsContext.New(w));
            };
        }

        private static List<Action<CalculatorWindowContext>> _PostStartupActions { get; set; }

        /// <summary>
        /// Built on the first read and then reused, so the Mac check and the list order are fixed
        /// for the life of the process.
        /// </summary>
        public static List<Action<CalculatorWindowContext>> PostStartupActions
        {
            get
            {
                if (_PostStartupActions == null)
                {
                    _PostStartupActions = GetPostStartupActions().ToList();
                }
                return _PostStartupActions;
            }
        }
    }
}
