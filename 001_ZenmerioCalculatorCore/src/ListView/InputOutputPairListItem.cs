/*
 * Holds one calculator history row, pairing the entry's input UI states with output states that
 * are built only when needed. GetOutputs can find the window model through the list view's
 * CalculatorElement ancestor and call ApplyWindowModel, which hands off to
 * InputOutputPairListItemUpdater. The updater styles the inputs, then builds the outputs at once
 * if the answer's display string is quick to get. Otherwise it shows a styled "Working"
 * placeholder, computes on a background task, publishes on the main thread when an element exists,
 * and asks the list view to reload. SetOutput stores the outputs and clears the last element
 * created for the row, so that element redraws them.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Display;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Menus;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.ListView
{
    /// <summary>
    /// A specialized ListItem that supports motion down a column (it has inputs and outputs) and can lazy evaluate its outputs.
    /// </summary>
    internal partial class InputOutputPairListItem : ListItem, IApplyWindowModel
    {
        public AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
        {
            // Last() throws on an empty Inputs list, so every row is expected to hold at least one
            // input state.
            IExpressionUIState input = Inputs.Last();
            // requireNotNull makes the answer be computed on demand, so the spoken text always
            // includes an output when a window model is available; without one only the input is read.
            IExpressionUIState output = GetOutputs(requireNotNull: true)?.LastOrDefault();

            // With no output, only the input is read; otherwise the input and output are read as
            // one equation.
            return output == null ? input.GetAccessibilityInfo() : CalculatorAccessibilityInfos.Equation(input, output);            
        }

        private CalculatorWindowModel TryGetWindowModel()
        {
            // ErrorHandling.None and the null-conditional give null when no CalculatorElement
            // ancestor exists, so callers must handle a missing window model.
            return TryGetListViewModel().
                FindAncestor<CalculatorElement>(ErrorHandling.None)?.GetWindowModel();
        }

        public List<IExpressionUIState> GetOutputs(bool requireNotNull)
        {
            // When the answer is slow, the list produced here can be the "Working" placeholder
            // rather than the final output, and it stays null when no window model is found.
            if (requireNotNull && _Outputs == null)
            {
                var windowModel = TryGetWindowModel();
                if (windowModel != null)
                {
                    ApplyWindowModel(windowModel);
                }
            }

            return _Outputs;
        }

        public void SetOutput(List<IExpressionUIState> outputs)
        {
            // This is a reference comparison, so passing the same list instance again does
            // nothing, and editing that list in place would not reach the element.
            if (outputs != _Outputs)
            {
                _Outputs = outputs;
                // The element is null until CreateRawElement has run, and then nothing needs
                // clearing.
                CacheInputOutputPairElement?.ClearOutputs();
            }
        }

        public void ApplyWindowModel(IGetWindowModel window)
        {
            InputOutputPairListItemUpdater.DoApplyWindowModel(this, window);
        }

        public CalculatorHistoryEntry HistoryEntry { get; set; }

        /// <summary>
        /// The UI states of the entered expression, last one shown.
        /// </summary>
        public List<IExpressionUIState> Inputs { get; set; }

        /// <summary>
        /// Null means the outputs have not been built yet; GetOutputs and SetOutput are the only
        /// members here that read or write it.
        /// </summary>
        private List<IExpressionUIState> _Outputs;

        /// <summary>
        /// The element last created for this row, told when the outputs change.
        /// </summary>
        private InputOutputPairElement CacheInputOutputPairElement { get; set; }

        public InputOutputPairListItem(CalculatorHistoryEntry historyEntry, List<IExpressionUIState> inputs)
        {
            HistoryEntry = historyEntry;
            Inputs = inputs;
        }

        public override IElement CreateRawElement(IElement parent)
        {
            var result = new InputOutputPairElement(parent, this);
            // Kept so SetOutput can tell the current element to drop outputs it has already shown.
            CacheInputOutputPairElement = result;
            return result;
        }

        /// <summary>
        /// Gives null when the selection handler is some other type, which turns both button
        /// handlers into no-ops.
        /// </summary>
        private DisplayHistoryViewModel TryGetContext() => TryGetListViewModel().TryGetSelectionHandler() as DisplayHistoryViewModel;

        internal void LeftButtonPressed()
        {
            var context = TryGetContext();
            var tokenExpression = HistoryEntry?.Expression;
            // Left sends the entered expression and right sends the answer, each possibly null
            // when HistoryEntry is null.
            context?.TappedLeft(tokenExpression);
        }

        internal void RightButtonPressed()
        {
            var context = TryGetContext();
            var answer = HistoryEntry?.Answer;
            context?.TappedRight(answer);
        }

        public override ISelectionInfo GetSelectionInfo()
        {
            return SelectionInfo.Unselectable;
        }
    }

    internal static class InputOutputPairListItemAdditions
    {
        public static string GetCalculationString(this InputOutputPairListItem item, bool abbreviate)
        {
            IExpressionUIState input = item.Inputs.Last();
            // requireNotNull is false here, so building this string never starts a computation; a
            // missing output gives "2+3=" because concatenation treats null as empty, while an
            // output of "5" gives "2+3=5".
            IExpressionUIState output = item.GetOutputs(requireNotNull: false)?.LastOrDefault();

            string inputText = input?.CopyText();
            string outputText = output?.CopyText();
            string raw = inputText + "=" + outputText;
            var result = abbreviate
                ? CalculatorMenus.Abbreviate(raw)
                : raw;

            return result;
        }
    }

    internal static class InputOutputPairListItems
    {
        /// <summary>
        /// Creates a calculator result.
        /// </summary>
        /// <param name="recycleMe">An item that may be able to be recycled because it has
        /// the correct history entry inside.</param>
        /// <param name="window">The current window.</param>
        /// <param name="entry">The entry represented by this row.</param>
        public static InputOutputPairListItem CreateOrRecycleCalculator(
            InputOutputPairListItem recycleMe, IGetWindowModel window, CalculatorHistoryEntry entry)
        {
            // A new item is built whenever the entry differs by the != comparison; otherwise the
            // old item, with any outputs it already holds, is returned unchanged.
            if (recycleMe == null || recycleMe.HistoryEntry != entry)
            {
                var toRender = entry.Expression;
                var state = ExpressionUIStateOptionFactories.CalculatorHistoryInput(window).FromToken(toRender, window);
                recycleMe = new InputOutputPairListItem(entry, state);
            }

            return recycleMe;
        }
    }

    /// <summary>
    /// Handles about actually updating an InputOutputPairListItem, sets it up to the
    /// point where it has an input and an output and then sets the output on the cache.
    /// </summary>
    internal static class InputOutputPairListItemUpdater
    {
        #region Apply Window Model

        private static void CompleteUpdate(
            this InputOutputPairListItem item, IGetWindowModel window, List<IExpressionUIState> outputs)
        {
            // Styling happens before SetOutput, so the element is only told about outputs that
            // already have their style sheet.
            var outputStyle = window.GetCalculatorOutputSSViaWM();
            foreach (var output in outputs)
            {
                output.SetStyleSheet(outputStyle);
            }

            item.SetOutput(outputs);
        }

        private static void InnerApplyWindowModel(this InputOutputPairListItem item, IGetWindowModel window)
        {
            var entry = item.HistoryEntry;
            // The output states are built on whatever thread calls this, which can be a background
            // task; only the styling and publishing step is moved to the main thread.
            var outputs = entry.GetOutputStates(window);

            Action action = () => CompleteUpdate(item, window, outputs);

            if (CalculatorThreadInfo.IsMainThread())
            {
                action();
            }
            else
            {
                // Off the main thread with no element yet, the update runs on the current thread,
                // since no element exists to marshal through.
                var element = item.GetExistingElement();
                if (element != null)
                {
                    // Make sure you get updated.
                    element.PerformOnMainThread(action);
                }
                else
                {
                    action();
                }
            }
        }

        private static bool ShouldApplyWindowModel(this InputOutputPairListItem item)
        {
            var output = item.GetOutputs(requireNotNull: false)?.LastOrDefault();
            // The placeholder at 761 is given a style sheet, and the inputs are styled first, so
            // later calls return false while a slow answer is still computing. Because of this, a
            // second background task is not started.
            return output == null
                || output.GetStyleSheet() == null
                || item.Inputs.IsNullOrEmpty()
                || item.Inputs.First().GetStyleSheet() == null;
        }

        public static bool DoApplyWindowModel(this InputOutputPairListItem item, IGetWindowModel window)
        {
            // The return value reports whether any work was started, not whether the outputs are
            // final.
            bool result = item.ShouldApplyWindowModel();

            if (result)
            {
                var expr = item.HistoryEntry.Answer;

                var inputStyle = window.GetCalculatorInputSSViaWM();
                foreach (var input in item.Inputs)
                {
                    input.SetStyleSheet(inputStyle);
                }

                if (expr.CanGetDisplayStringQuickly())
                {
                    item.InnerApplyWindowModel(window);
                }
                else
                {
                    // The placeholder is shown only when nothing is displayed yet, so an earlier
                    // output is not replaced by "Working".
                    if (item.GetOutputs(requireNotNull: false) == null)
                    {
                        var workingOut = TextExpressionUIStates.Constant("Working");
                        var outputs = new List<IExpressionUIState>() { workingOut };
                        var style = window.GetCalculatorOutputSSViaWM();
                        workingOut.SetStyleSheet(style);
                        item.SetOutput(outputs);
                    }

                    // ContinueWith with no options runs even if the task faults, so the list view
                    // reloads either way and picks up whatever outputs were set.
                    System.Threading.Tasks.Task
                        .Factory
                        .StartNew(() => item.InnerApplyWindowModel(window))
                        .ContinueWith(t => item.RequestListViewReload(true));
                }
            }

            return result;
        }
        #endregion
    }
}
