/*
 * Builds two settings screens as lists of rows. One screen has rows that open text notes on
 * complex-number branch cuts and roundoff. The other has developer actions that throw, hang,
 * exhaust the stack or post a notification. Both classes derive from
 * AbstractCalculatorSettingsScreenContext, supply rows through the GetRowsForModel iterator and
 * supply a heading through GetTitleBarInfo. The two notes rows come from static factories, so
 * other lists can build them without a notes screen instance.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    class ComplexNumbersImplementationNotesScreenContext : AbstractCalculatorSettingsScreenContext
    {
        const string _BranchCutsFilePath = "Help.ComplexNumbers.Branch Cuts.txt";
        const string _RoundoffErrorsFilePath = "Help.ComplexNumbers.Roundoff Errors.txt";

        public ComplexNumbersImplementationNotesScreenContext(IGetWindowModel parent)
            : base(parent) { }

        public static IListItem BranchCutsRow() {
            var title = "Branch Cuts";
            // PushContext receives a local function, not a built screen. The same title goes to
            // FromAppProvider and, lowercased to "branch cuts", to PushContext.
            IScreenContext getter() => TextScreenContexts
                .FromAppProvider(_BranchCutsFilePath, title);
            return ListItems.PushContext(title.ToLowerInvariant(), getter);
        }

        public static IListItem RoundoffErrorsRow() {
            var title = "Roundoff Errors";
            IScreenContext getter() => TextScreenContexts
                .FromAppProvider(_RoundoffErrorsFilePath, title);
            return ListItems.PushContext(title.ToLowerInvariant(), getter);
        }

        /// <summary>
        /// Being an iterator, this builds new row objects on each enumeration, with branch cuts
        /// first and roundoff second.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel() {
            var branchCuts = BranchCutsRow();
            var roundoff = RoundoffErrorsRow();
            yield return branchCuts;
            yield return roundoff;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
            => TitleBarInfos.FromTitles("Implementation notes");
    }

    class DeveloperOptionsContext : AbstractCalculatorSettingsScreenContext
    {
        public DeveloperOptionsContext(IGetWindowModel window) : base(window) { }

        public static void ThrowException() {
            throw new CommonDebugException("User request");
        }

        /// <summary>
        /// The exception is caught right here and handed to HandleViaOS, so it never leaves this
        /// method.
        /// </summary>
        public static void ThrowHandledException() {
            try {
                throw new CommonDebugException("This should be caught.");
            }
            catch (System.Exception ex) {
                ex.HandleViaOS();
            }
        }

        public static void ThrowHandledExceptionFromAnotherThread() {
            // StartNew runs ThrowHandledException on a thread-pool thread and the returned Task is
            // discarded, so the row's action returns without waiting.
            System.Threading.Tasks.Task.Factory.StartNew(ThrowHandledException);
        }

        public static void InfiniteLoop() {
            while (true) {

            }
        }

        /// <summary>
        /// This has no base case, so it recurses until the stack is exhausted, which in .NET ends
        /// the process instead of raising a catchable exception.
        /// </summary>
        public static void CrashByRecursion() {
            CrashByRecursion();
        }

        public static void ConsumeAllPurchases() {
            // This only posts a notification under the key "ConsumeAllPurchases"; any effect comes
            // from observers registered for that key.
            WJNotificationCenter.DefaultCenter.Post("ConsumeAllPurchases");
        }

        public override IEnumerable<IListItem> GetRowsForModel() {
            yield return ListItems.Selectable(
                "Throw exception (handled)",
                ThrowHandledException);
            yield return ListItems.Selectable(
                "Throw exception on another thread (handled)",
                ThrowHandledExceptionFromAnotherThread);
            yield return ListItems.Selectable(
                "Throw Exception (unhandled)",
                ThrowException);
            yield return ListItems.Selectable(
                "Infinite Loop",
                InfiniteLoop);
            yield return ListItems.Selectable(
                "Infinite Recursion",
                CrashByRecursion);
            yield return ListItems.Selectable(
                "Consume purchases",
                ConsumeAllPurchases);
            // The text getter rereads CommonDebug.DebugString whenever it is called, but the
            // length in the title is computed once when this lambda runs, so the two can differ if
            // the string grows later.
            yield return ListItems.PushContext("Debug string", () =>
                TextScreenContexts.FromGetter(
                    () => CommonDebug.DebugString,
                    "Debug Length=" + CommonDebug.DebugString.Length));
            // Platform-specific rows come after the seven fixed rows.
            foreach (var item in WJOperatingSystem.Current.GetPlatformDeveloperOptionsListItems())
                yield return item;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
            => TitleBarInfos.FromTitles("Developer Options");
    }
}
