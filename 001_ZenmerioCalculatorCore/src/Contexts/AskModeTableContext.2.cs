/*
 * Links the table's ask-mode expression list, read from the shared table settings, to an on-screen
 * table whose rows show those expressions. Each stored expression gets a NotifyDisplay callback
 * that carries its row index, so a change in one store is styled and pushed to the matching row.
 * Changing the active row saves the index in the settings, grows the list so the row exists, and
 * rebuilds the table. Every update to the element is skipped while no AskModeTableElement is
 * cached.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;

using System.Collections.Generic;

using Zenmerio.Calculator.Core.Graphics;

using Zenmerio.Calculator.Core.Graphics.Framework;



using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;





namespace Zenmerio.Calculator.Core.Contexts {
    public class AskModeTableContext : ExpressionListContext, IListSelectionHandler {

        public AskModeTableContext() {
            List<TokenExpressionGenericPropertyStore> askModeExpressions = this.GetTableSettings().AskModeExpressions;
            this.Expressions = askModeExpressions;

            int i = 0;
            foreach (TokenExpressionGenericPropertyStore item in askModeExpressions) {
                // A new local is captured on each iteration because i is declared outside the
                // loop; a lambda that captured i would see its final value, so with three stores
                // every callback would report index 3.
                int j = i;
                int index = j;
                item.NotifyDisplay = (stateGetter) => {
                    UpdateExpression(index, stateGetter);
                };
                i++;
            }
        }

        public TableSettings GetTableSettings() {
            return Settings.S.TableSettings;
        }

        public override void RightButtonPressed() {
            TableContextStatics.RightButtonPressed(this);
        }

        public override TitleBarInfo GetTitleBarInfo() {
            TitleBarInfo result = TableContextStatics.GetTitleBarInfo();
            return result;
        }

        /// <summary>
        /// Returns null when nothing is cached or the cached element has another type, because the
        /// as cast gives null instead of throwing.
        /// </summary>
        public AskModeTableElement GetAskModeTableElement() {
            var cacheElement = this.GetCacheElement();
            var askModeTableElement = cacheElement as AskModeTableElement;
            return askModeTableElement;
        }

        public ListViewSectionModel GetTableContentElement() {
            var askModeTableElement = this.GetAskModeTableElement();

            if (askModeTableElement == null) {
                return null;
            }

            ListViewSectionModel tableContent = askModeTableElement.TableContent;
            
            return tableContent;
        }

        /// <summary>
        /// The table style sheet is set on the state before the element check, so it changes even
        /// when no row is drawn.
        /// </summary>
        public void UpdateExpression(int index, AbstractExpressionUIState state, InvalidationType invalidate) {
            state.SetStyleSheet(StyleSheets.Table);
            AskModeTableElement tableElement = this.GetAskModeTableElement();

            if (tableElement != null) {
                tableElement.UpdateRow(index, state, invalidate);
            }
        }

        public void UpdateExpression(int index, IGetDisplay<AbstractExpressionUIState> stateGetter) {
            AbstractExpressionUIState state = stateGetter.GetDisplay();
            InvalidationType invalidate = InvalidationTypes.Now;

            this.UpdateExpression(index, state, invalidate);
        }

        /// <summary>
        /// Rebuilds the row from the stored token rather than from a supplied state; index must lie
        /// within Expressions, or the list indexer throws.
        /// </summary>
        public void UpdateExpression(int index) {
            List<TokenExpressionGenericPropertyStore> expressions = this.Expressions;
            TokenExpressionGenericPropertyStore stateStore = expressions[index];
            TextExpressionUIStateFactory factory = ExpressionUIStateFactories.Text;
            TextExpressionUIState state = factory.SpecificFromToken(stateStore.Value, true);

            InvalidationType invalidate = InvalidationTypes.Now;

            this.UpdateExpression(index, state, invalidate);
        }

        /// <summary>
        /// Reads the count before and after growing and hooks only the new entries, so earlier
        /// stores keep their callbacks; the argument is a count, which is why callers pass index +
        /// 1.
        /// </summary>
        private void GrowExpressionsCountTo(int index) {
            TableSettings tableSettings = this.GetTableSettings();
            List<TokenExpressionGenericPropertyStore> expressions = this.Expressions;
            int currentCount = expressions.Count;
            tableSettings.GrowAskModeExpressionsCountTo(index);

            int newCount = expressions.Count;
            for(int i = currentCount; i < newCount; i++) {
                TokenExpressionGenericPropertyStore stateStore = expressions[i];
                int j = i;
                int index2 = j;
                stateStore.NotifyDisplay = (stateGetter) => {
                    UpdateExpression(index2, stateGetter);
                };
            }
        }
        
        /// <summary>
        /// The active row moves to 0 before the list is emptied, then the list grows back to one
        /// entry so row 0 exists with a callback, and the table is rebuilt.
        /// </summary>
        public override void ClearAll() {
            base.ClearAll();
            this.ChangeActiveFieldTo(0);
            this.Expressions.Clear();
            this.GrowExpressionsCountTo(1);
            this.ReloadTable();
        }

        public override ScreenContextType GetScreenContextType() {
            return ScreenContextType.Table;
        }

        protected override IElement CreateElement() {
            AskModeTableElement element = new AskModeTableElement(this);
            return element;
        }

        public void ReloadTable() {
            var askModeTableElement = this.GetAskModeTableElement();

            if(askModeTableElement != null) {
                askModeTableElement.CreateOrUpdateTable(this);
                var children = askModeTableElement.TableContent;
                children.InvalidateTree();
            }
        }

        public override void ChangeActiveFieldTo(int index) {
            // Negative indices clamp to 0, and an index equal to the current one returns without
            // saving, growing or reloading.
            if (index < 0) {
                index = 0;
            }

            int initialIndex = this.CurrentExpressionIndex;

            if (index != initialIndex) {
                TableSettings tableSettings = this.GetTableSettings();
                tableSettings.AskModeActiveRowIndex = index;

                // Moving from row 2 to row 5 on a three-entry list asks for a count of six before
                // the table reloads.
                this.GrowExpressionsCountTo(index + 1);

                this.CurrentExpressionIndex = index;

                this.ReloadTable();
            }
        }

        /// <summary>
        /// The list position is used directly as the row index, so selecting the fourth item
        /// activates row 3.
        /// </summary>
        public void SelectItem(IListItem selectedItem, int position, object data = null) {
            this.ChangeActiveFieldTo(position);
        }
    }
}
