/*
 * Drives the dataset editor screen: it builds a DatasetElement whose scrollable text grid shows
 * one StatDataset, tracks which cell is being edited, and turns keypresses and store updates into
 * changes in that grid. Cell contents come from the dataset through GetExpression, and edits flow
 * back through the property store made in CreateStringStore, whose callback redraws the edited
 * cell. Delete, recover and paste all end the same way: they clear the store, return to column 0,
 * row 1, and redraw every cell. Pausing saves the dataset and its companions through the window
 * model's dataset store.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Grid;
using Zenmerio.Calculator.Core.Graphics.Stats;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class DatasetContext : ExpressionGridContext, IExternalKeyboard, IClearCache, IGetKeyboard
    {
        /// <summary>
        /// The constructor is protected, so outside code gets instances here, where Initialize runs
        /// only after construction has finished.
        /// </summary>
        public static DatasetContext New(IGetWindowModel getStore)
        {
            var result = new DatasetContext(getStore);
            result.Initialize();
            return result;
        }

        protected DatasetContext(IGetWindowModel store)
            : base(store)
        {
        }

        /// <summary>
        /// Places the cursor on column 0, row 1 of the new grid, the same start cell that delete,
        /// recover and paste return to. The new element's scroll container is passed in directly
        /// instead of being looked up through GetDatasetElement.
        /// </summary>
        protected override IElement CreateElement()
        {
            var dataset = this.Dataset;
            var result = new DatasetElement(null, dataset, this);
            var gridElement = result.ScrollContainer;
            var row = 1;
            var column = 0;
            // Point takes X first, so the column goes in X and the row in Y.
            var point = new Point(column, row);
            this.SetActiveColumnAndRow(point, gridElement);
            return result;
        }

        /// <summary>
        /// This is fetched anew from the window model's dataset store on every access, and Dataset,
        /// ClearCache, delete and recover all go through it.
        /// </summary>
        public DatasetAndFriends DatasetAndFriends => this.GetDatasetStoreViaWM().DatasetAndFriends;

        public void UpdateText(Point columnAndRow, IExpressionUIState state)
        {
            // A state of any other type becomes null here, and the grid receives that null.
            var textState = state as TextExpressionUIState;
            this.GetTextGridContentElement().UpdateText(columnAndRow, textState);
        }

        public StatDataset Dataset => this.DatasetAndFriends.Dataset;

        public DatasetElement GetDatasetElement()
        {
            return this.GetContentElement() as DatasetElement;
        }

        public EditableTextGridScrollContentElement GetTextGridContentElement()
        {
            // Each getter in this chain yields null when the content element is missing or isn't a
            // DatasetElement.
            return this.GetTextGridContainerElement()?.ContentElement;
        }

        public EditableTextGridScrollContainerElement GetTextGridContainerElement()
        {
            return this.GetDatasetElement()?.ScrollContainer;
        }

        public string GetTitle()
        {
            return this.Dataset.GetTitle();
        }

        public string GetRightButtonTitle()
        {
            return "Options";
        }

        protected override string GetEnterKeypressHelpText()
        {
            return "Right paren if needed; otherwise save";
        }

        /// <summary>
        /// tryHard is not used; the title is the dataset's own, and the right button opens
        /// DatasetOptionsContext through RightButtonPressed.
        /// </summary>
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            var title = this.GetTitle();
            var rightButtonTitle = this.GetRightButtonTitle();
            var result = TitleBarInfos.WithButtons(title, rightButtonTitle);
            return result;
        }

        public override void PerformUpdate()
        {
            // The key is refreshed first, and the grid is remeasured before it is invalidated so
            // that the redraw uses the new sizes; the grid step is skipped while no grid exists.
            RightParenKeyUpdaters.Equation.UpdateEqualsRightParenKey(this);
            var textGridContainerElement = this.GetTextGridContainerElement();
            if (textGridContainerElement != null)
            {
                textGridContainerElement.RemeasureTree();
                var contentElement = textGridContainerElement.ContentElement;
                textGridContainerElement.InvalidateTree();
            }
        }

        public override TokenExpressionGenericPropertyStore CreateStringStore(Point columnAndRow)
        {
            // createIfMissing is true, so editing an empty cell adds a datum to the dataset for
            // the store to write into.
            var te = this.GetExpression(columnAndRow, true);
            // The store gets a hook that pushes its display state back into this cell, a factory
            // that builds a text UI state from a token and reuses the old state when it is a
            // TextExpressionUIState, and ClearCache.
            var result = TokenExpressionGenericPropertyStores.Create(stateGetter => this.UpdateText(columnAndRow, stateGetter), (recycleMe, te2) => ExpressionUIStateFactories.Text.SpecificFromToken(te2, this, true, null, recycleMe as TextExpressionUIState), te, ClearCache);
            return result;
        }

        public void UpdateText(Point columnAndRow, IGetDisplay<IExpressionUIState> stateGetter)
        {
            var state = stateGetter.GetDisplay();
            this.UpdateText(columnAndRow, state);
        }

        public void ClearCache()
        {
            this.DatasetAndFriends.ClearCache();
        }

        public override TokenExpression GetExpression(Point columnAndRow, bool createIfMissing)
        {
            var dataset = this.Dataset;
            var result = dataset.GetDatum(columnAndRow, createIfMissing);
            return result;
        }

        public void UpdateAllContent(bool invalidateIfChanged)
        {
            var dataset = this.Dataset;
            this.GetDatasetElement().UpdateAll(dataset, invalidateIfChanged);
        }

        public void DeleteDataset()
        {
            // Order matters: change the data, clear the store, return to the start cell, then
            // redraw every cell with invalidation.
            this.DatasetAndFriends.DeleteDataset();
            this.ClearStore();
            this.SetActiveColumnAndRow(PointAdditions.FromColumnAndRow(0, 1));
            this.UpdateAllContent(true);
        }

        public override void SetActiveColumnAndRow(Point columnAndRow)
        {
            var container = this.GetTextGridContainerElement();
            this.SetActiveColumnAndRow(columnAndRow, container);
        }

        /// <summary>
        /// containerElement is used at once, so it must not be null.
        /// </summary>
        public void SetActiveColumnAndRow(Point columnAndRow, EditableTextGridScrollContainerElement containerElement)
        {
            var element = containerElement.ContentElement;
            // Because createIfMissing is false, moving onto an empty cell shows a blank expression
            // without adding a datum.
            var datum = this.Dataset.GetDatum(columnAndRow, false) ?? new TokenExpression();
            element.UpdateText(columnAndRow, ExpressionUIStateFactories.Text.SpecificFromToken(datum, this, true));
            // The cell is recorded as the editing cell, and then the grid is asked to scroll that
            // cell's frame into view.
            this.EditingColumnAndRow = columnAndRow;
            var rect = element.ContentElement.FrameForCell(columnAndRow);
            containerElement.RequestScroll(new ScrollViewScrollModel(new ScrollViewScrollRectangle(rect), true));
        }

        public string GetCopyDatasetText()
        {
            var ss = this.Dataset;
            var result = ss.HumanFriendlyCopy();
            return result;
        }

        public void CopyEntireDataset()
        {
            var s = this.GetCopyDatasetText();
            var os = WJOperatingSystem.Current;
            os.SetCopyPasteBufferContents(s, this);
        }

        public void PasteEntireDataset(Action completion)
        {
            var wjos = WJOperatingSystem.Current;
            var task = wjos.GetCopyPasteBufferContents(this);
            // The dataset is captured before the asynchronous read, so the pasted text loads into
            // the dataset that was current when the call was made.
            var set = this.Dataset;
            // The continuation runs only if the clipboard read succeeds; on cancel or fault
            // nothing is loaded and completion is never invoked. ExecuteSynchronously runs it on
            // the thread that completes the read.
            task.ContinueWith(
                copyTask =>
                {
                    // Loading replaces the data, so the cache and store are cleared before the
                    // grid is redrawn.
                    set.LoadEncodedData(copyTask.Result);
                    this.ClearCache();
                    this.ClearStore();
                    // The grid shows the pasted data at once, as after a recover.
                    this.SetActiveColumnAndRow(PointAdditions.FromColumnAndRow(0, 1));
                    this.UpdateAllContent(true);
                    completion.SafeInvoke();
                },
                TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.NotOnFaulted);
        }

        public void RecoverDataset()
        {
            // As after delete, the store is cleared so typing goes to the recovered data.
            this.DatasetAndFriends.RecoverDataset();
            this.ClearStore();
            this.SetActiveColumnAndRow(PointAdditions.FromColumnAndRow(0, 1));
            this.UpdateAllContent(true);
        }

        public override void RightButtonPressed()
        {
            var optionsContext = new DatasetOptionsContext(this);
            this.Push(optionsContext);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Saving here keeps the edits made on this screen when it is left.
            this.GetDatasetStoreViaWM().SaveCurrentDatasetAndFriends(this);
        }

        /// <summary>
        /// System keyboard input runs through the same commands as the on-screen keys, so each
        /// keypress also triggers the usual update.
        /// </summary>
        public void HandleSystemDeleteKeypress()
        {
            var command = new DeleteTokenCommand();
            command.ExecuteAndUpdate(this);
        }

        public void InsertTextFromSystemKeypress(string text)
        {
            var command = new InsertStringCommand(text);
            command.ExecuteAndUpdate(this);
        }

        public KeyboardElement GetKeyboardElement()
        {
            // The cast throws if the dataset element doesn't implement IGetKeyboard.
            return ((IGetKeyboard)this.GetDatasetElement()).GetKeyboardElement();
        }

        public override void UpdateKeyboard()
        {
            // Only the equals/right-paren key is refreshed here; PerformUpdate does the same and
            // also redraws the grid.
            RightParenKeyUpdaters.Equation.UpdateEqualsRightParenKey(this);
        }

        public override void OnResume()
        {
            base.OnResume();
        }
    }
}
