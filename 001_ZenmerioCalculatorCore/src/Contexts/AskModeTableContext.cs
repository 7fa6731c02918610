/*
 * Drives the ask-mode table screen, whose rows are expression stores held in the ask-mode table
 * settings. The context keeps the stored active row index in step with its own current index.
 * Initialize, ClearAll, row deletion and row selection all go through ChangeActiveFieldTo and
 * GrowExpressionsCountTo, so after each of them the list reaches the active row and new stores get
 * a display callback. When a store's display changes, UpdateExpression styles the state and hands
 * it to the cached AskModeTableElement, if there is one. ReloadTable rebuilds that element's table
 * from this context.
 */
using System;

using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.UserData;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class AskModeTableContext : ExpressionListOwningContext, IListSelectionHandler, ISave, IGetKeyboard, IMoveFieldHorizontallyContext, ICloseOKContext
    {
        public void SaveToTable()
        {
            // Persists the table settings reached through the window model into the key-value
            // table named Tables.
            var tables = this.GetKeyValueTableNamed("Tables", true);
            this.GetTableSettingsViaWM().SaveToTable(tables, true, false);
        }

        public AskModeTableSettings GetAskModeSettings() => this.GetTableSettingsViaWM().AskModeSettings;

        protected override string GetEnterKeypressHelpText() => "right paren if needed; otherwise evaluate";

        /// <summary>
        /// Enter moves to the next row, or first closes a parenthesis when the row needs one, as
        /// the help text above says.
        /// </summary>
        public override IGenericCommand GetEnterKeypressCommand() => CalculatorCommands.MoveDownOrInsertCloseParen();

        /// <summary>
        /// The keypad's OK key does what enter does: the row is done, its values show and the
        /// next row is active.
        /// </summary>
        public void CloseOK() => this.GetEnterKeypressCommand().TryDoExecute(this, null, true);

        /// <summary>
        /// The right button opens the table settings screen on top of this one, with this context
        /// as its parent.
        /// </summary>
        public override void RightButtonPressed()
        {
            var table = new TableSettingsContext(this);
            this.Push(table);
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard) => TableContextStatics.GetTitleBarInfo();

        /// <summary>
        /// Builds the context and runs Initialize on it, which binds Expressions to the stored
        /// ask-mode rows; the protected constructor does neither.
        /// </summary>
        public static AskModeTableContext New(IGetWindowModel getStore)
        {
            var ret = new AskModeTableContext(getStore);
            ret.Initialize();
            return ret;
        }
        protected override void Initialize()
        {
            base.Initialize();
            var settings = this.GetAskModeSettings();
            var expressions = settings.Expressions;
            this.Expressions = expressions;
            // Each stored row gets a callback, so a change in its display reaches UpdateExpression
            // and then the table element.
            foreach (var expression in expressions)
            {
                expression.NotifyDisplay = stateGetter => this.UpdateExpression(stateGetter);
            }
            // If the stored active row equals the current index, ChangeActiveFieldTo does nothing,
            // so the list is grown here as well: with ActiveRowIndex 3 it reaches at least four
            // rows.
            var activeFieldIndex = settings.ActiveRowIndex;
            this.ChangeActiveFieldTo(activeFieldIndex, true, false);
            this.GrowExpressionsCountTo(activeFieldIndex + 1);
        }

        protected AskModeTableContext(IGetWindowModel getStore)
            : base(getStore)
        {
        }

        public AskModeTableElement GetAskModeTableElement() => this.GetCacheElement() as AskModeTableElement;

        public IListViewModel GetTableContentElement() => this.GetAskModeTableElement()?.TableContent;

        public void UpdateExpression(int index, IExpressionUIState state, InvalidationTime invalidate)
        {
            // The table style sheet is applied before the element redraws the row; with no cached
            // element the update is dropped.
            CalculatorStyleSheets.Table.Apply(state);
            var cacheElement = this.GetAskModeTableElement();
            cacheElement?.UpdateRow(index, state, invalidate);
        }

        public void UpdateExpression(IGetDisplay<IExpressionUIState> stateGetter)
        {
            // The store is looked up by identity in Expressions; a getter that is not in the list
            // gives -1, fails the debug assert and is ignored.
            var store = stateGetter as TokenExpressionGenericPropertyStore;
            var index = this.Expressions.IndexOf(store);
            if (CommonDebug.ReturningAssert(index != -1))
            {
                var state = stateGetter.GetDisplay();
                var now = InvalidationTimes.Now;
                this.UpdateExpression(index, state, now);
            }
        }

        /// <summary>
        /// Rebuilds the row's text state straight from the stored token, for callers that have only
        /// an index and no display state.
        /// </summary>
        public void UpdateExpression(int index)
        {
            var store = this.Expressions[index];
            var item = ExpressionUIStateFactories.Text.SpecificFromToken(store.Value, this, true);
            var invalidate = InvalidationTimes.Now;
            this.UpdateExpression(index, item, invalidate);
        }

        /// <summary>
        /// The argument is a row count, not an index; callers pass the active index plus one.
        /// Initialize took Expressions from the same settings that grow here, so the loop picks up
        /// entries from the old count on and gives them the callback the earlier ones got.
        /// </summary>
        private void GrowExpressionsCountTo(int index)
        {
            var expressions = this.Expressions;
            var currentCount = expressions.Count;
            this.GetAskModeSettings().GrowAskModeExpressionsCountTo(index);
            for (var i = currentCount; i < expressions.Count; i++)
            {
                expressions[i].NotifyDisplay = stateGetter => this.UpdateExpression(stateGetter);
            }
        }

        public override void ClearAll()
        {
            // The active index is reset before the list is emptied, then the list is grown back to
            // one row and the table is rebuilt.
            base.ClearAll();
            this.ChangeActiveFieldTo(0, true, false);
            this.Expressions.Clear();
            this.GrowExpressionsCountTo(1);
            this.ReloadTable();
        }

        public override string CopyText()
        {
            // With no element cached, a temporary one is built just to read its text, and the
            // cache is cleared again. Any exception is logged and the result is an empty string.
            var cacheElement = this.GetAskModeTableElement();
            if (cacheElement == null)
            {
                cacheElement = this.CreateElement() as AskModeTableElement;
                this.ClearCachedElement(true);
            }
            var data = "";
            if (cacheElement != null)
            {
                try
                {
                    data = cacheElement.CopyText();
                }
                catch (Exception ex)
                {
                    ex.LogAndBreak();
                }
            }
            return data;
        }

        protected override IElement CreateElement() => new AskModeTableElement(null, this);
        public void ReloadTable()
        {
            var cacheElement = this.GetAskModeTableElement();
            if (cacheElement != null)
            {
                cacheElement.CreateOrUpdateTable(this);
                // The whole content tree is invalidated so every row is redrawn.
                cacheElement.TableContent.InvalidateTree(
                    invalidationType: Zenmerio.Common.Graphics.InvalidationType.All);
            }
        }

        public override void ChangeActiveFieldTo(int index, bool really, bool updateUI)
        {
            // Negative indices clamp to row 0. When the index is unchanged nothing happens, not
            // even the UI reload; with really false the index stays put and only the table may
            // reload.
            if (index < 0)
            {
                index = 0;
            }
            var currentIndex = this.CurrentExpressionIndex;
            if (index != currentIndex)
            {
                if (really)
                {
                    // The index is stored in the settings before the list grows, so ActiveRowIndex
                    // and CurrentExpressionIndex agree once the row exists.
                    this.GetAskModeSettings().ActiveRowIndex = index;
                    this.GrowExpressionsCountTo(index + 1);
                    this.CurrentExpressionIndex = index;
                }
                if (updateUI)
                {
                    this.ReloadTable();
                }
            }
        }

        public bool CanDeleteRow(int rowIndex)
        {
            // List positions are one ahead of expression indices: rowIndex 1 is expression 0, and
            // rowIndex 0 can never be deleted.
            var rowAddin = rowIndex - 1;
            var ret = rowAddin >= 0 && rowAddin < this.Expressions.Count;
            return ret;
        }

        public bool DeleteRow(int rowIndex)
        {
            var ret = this.CanDeleteRow(rowIndex);
            if (ret)
            {
                var rowAddin = rowIndex - 1;
                var expressions = this.Expressions;
                expressions.RemoveAt(rowAddin);
                // The active row moves up when it sat at or after the removed row, but never below
                // 0. For example, active 3 with rowIndex 2 (expression 1) removed becomes 2. When
                // the index is unchanged, such as on deleting the only row, ChangeActiveFieldTo
                // does nothing, so the explicit grow and reload restore one row and redraw the
                // table.
                var currentIndex = this.GetAskModeSettings().ActiveRowIndex;
                if (currentIndex >= rowAddin && currentIndex > 0)
                {
                    currentIndex--;
                }
                this.ChangeActiveFieldTo(currentIndex, true, true);
                this.GrowExpressionsCountTo(currentIndex + 1);
                this.ReloadTable();
            }
            return ret;
        }

        public void SelectItem(IListItem selectedItem, int position, object data = null)
        {
            // Tapping a row makes it active and reloads the table; tapping the active row again
            // does nothing.
            if (position != this.GetAskModeSettings().ActiveRowIndex)
            {
                this.ChangeActiveFieldTo(position, true, true);
            }
        }

        public bool AccessoryButtonTapped(IListItem item, int position) => false;

        public KeyboardElement GetKeyboardElement() => this.GetAskModeTableElement().GetKeyboardElement();
    }
}
