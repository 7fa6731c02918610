/*
 * Drives a grid editor for the shared statistics dataset from StaticStatsDatasets. It tracks which
 * cell is being edited and lazily wraps that cell's datum in a property store that expression
 * commands edit, while the store's change callback sends each edit back through UpdateText to the
 * grid cell and title bar. Tapping, moving, deleting and recovering all go through
 * SetActiveColumnAndRow, which shows the cell's text, records the cell, drops the cached store and
 * scrolls the cell into view. The title bar's right button deletes or recovers depending on the
 * current state. The last state shown on the bar is remembered so the bar is rebuilt only when
 * that state changes, and the dataset is saved whenever the context pauses.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Grid;
using Zenmerio.Calculator.Core.Graphics.Stats;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Drawing;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class DatasetContext :
		CurrentExpressionContext,
		IMoveFieldHorizontallyCurrentExpressionContext,
		ITappableGrid,
		Zenmerio.Common.SystemKeyboard.IHandleSystemKeypress,
		IMoveUpDownContext,
		IClearCache
	{
		/// <summary>
		/// Delete/recover state last reflected in the title bar; UpdateTitleBar and
		/// RightButtonPressed compare the current state against it.
		/// </summary>
		DeleteRecoverState PreviousDeleteRecoverState;

		public DatasetContext()
		{
			// Seeded from the current state, so the bar is rebuilt only after a later change such
			// as a delete or recover.
			PreviousDeleteRecoverState = GetDeleteRecoverState();
		}

		/// <summary>
		/// X holds the column and Y the row; null when no cell is being edited.
		/// </summary>
		Point? _EditingRowAndColumn { get; set; }

		int? _EditingRow
		{
			get { return _EditingRowAndColumn?.Y; }
		}

		int? _EditingColumn
		{
			get { return _EditingRowAndColumn?.X; }
		}

		public void ClearStore()
		{
			_CurrentGenericPropertyStore = null;
		}

		/// <summary>
		/// Assigning a different cell, or null, drops the cached store so GetCurrentExpression
		/// rebuilds it; assigning the same cell keeps it.
		/// </summary>
		public Point? EditingColumnAndRow
		{
			get { return _EditingRowAndColumn; }
			set
			{
				var original = _EditingRowAndColumn;
				if (value != original)
				{
					_EditingRowAndColumn = value;
					ClearStore();
				}
			}
		}

		public DatasetAndFriends DatasetAndFriends
		{
			get { return StaticStatsDatasets.DatasetAndFriends; }
		}

		public StatDataset Dataset { get { return DatasetAndFriends.Dataset; } }

		public override ScreenContextType GetScreenContextType()
		{
			return ScreenContextType.Data;
		}

		public override ReloadType GetReloadTypeOnResume()
		{
			return ReloadType.Full;
		}

		/// <summary>
		/// The first active cell is column 0, row 1, and the new element's scroll container is
		/// passed in directly instead of being looked up through GetContentElement.
		/// </summary>
		protected override IElement CreateElement()
		{
			var dataset = Dataset;
			var result = new DatasetElement(dataset, this);
			var gridElement = result.ScrollContainer;
			var row = 1;
			var column = 0;
			var columnAndRow = new Point(column, row);
			SetActiveColumnAndRow(columnAndRow, gridElement);
			return result;
		}

		public DatasetElement GetDatasetElement()
		{
			// Null when the content element is not a DatasetElement; the two getters below pass
			// that null on through the null-conditional operator.
			var element = GetContentElement();
			var datasetElement = element as DatasetElement;
			return datasetElement;
		}

		public EditableTextGridScrollContentElement GetTextGridContentElement()
		{
			var element = GetDatasetElement();
			var scrollContentElement = element?.GetGridContainer();
			return scrollContentElement;
		}

		public EditableTextGridScrollContainerElement GetTextGridContainerElement()
		{
			var element = GetDatasetElement();
			var scrollContainerElement = element?.ScrollContainer;
			return scrollContainerElement;
		}

		public string GetTitle()
		{
			var dataset = Dataset;
			var result = dataset.GetTitle();
			return result;
		}

		public DeleteRecoverState GetDeleteRecoverState()
		{
			var andFriends = DatasetAndFriends;
			var result = andFriends.GetDeleteRecoverState();
			return result;
		}

		public string GetRightButtonTitle()
		{
			var state = GetDeleteRecoverState();
			var result = state.SuggestedButtonTitle();
			return result;
		}

		public override TitleBarInfo GetTitleBarInfo()
		{
			var title = GetTitle();
			var rb = GetRightButtonTitle();
			var result = new TitleBarInfo(title, rb, null);
			return result;
		}

		/// <summary>
		/// Ignored when no cell is being edited; the cast gives null for any state that is not a
		/// TextExpressionUIState.
		/// </summary>
		public void CurrentExpressionWasChanged(AbstractExpressionUIState state)
		{
			var columnAndRow = EditingColumnAndRow;
			if (columnAndRow != null)
			{
				UpdateText(columnAndRow.Value, state as TextExpressionUIState);
			}
		}

		/// <summary>
		/// Returns null and leaves the bar alone unless the delete/recover state differs from the
		/// last one shown; otherwise it rebuilds through the base class and records the new state.
		/// </summary>
		public override TitleBarElement UpdateTitleBar(ScreenElementMetadata meta, bool invalidate)
		{
			var current = GetDeleteRecoverState();
			var previous = PreviousDeleteRecoverState;
			TitleBarElement titleElement = null;
			if (current != previous)
			{
				titleElement = base.UpdateTitleBar(meta, invalidate);
				PreviousDeleteRecoverState = current;
			}
			return titleElement;
		}

		public void RequestLayoutUpdates()
		{
			var contentElement = GetTextGridContainerElement();
			// Skipped when there is no dataset element; otherwise the container tree is remeasured
			// and its content repainted.
			if (contentElement != null)
			{
				contentElement.RemeasureTree();
				var container = contentElement.ContentElement;
				container.Invalidate();
			}
		}

		public void ClearCache()
		{
			var andFriends = DatasetAndFriends;
			andFriends.ClearCache();
		}

		public void UpdateAllContent(bool invalidateIfChanged)
		{
			var dataset = Dataset;
			var datasetElement = GetDatasetElement();
			datasetElement.UpdateAll(dataset, invalidateIfChanged);
		}

		void UpdateTitleBar(bool invalidate)
		{
			var meta = OperatingSystem.DefaultScreenElementMetadata;
			// The element returned here is discarded.
			UpdateTitleBar(meta, invalidate);
		}

		public void DeleteDataset()
		{
			var andFriends = DatasetAndFriends;
			andFriends.DeleteDataset();
			// The selection goes back to column 0, row 1, as on creation, before every cell is
			// redrawn and the title bar refreshed for the new delete/recover state.
			SetActiveColumnAndRow(PointAdditions.FromColumnAndRow(0, 1));
			UpdateAllContent(true);
			UpdateTitleBar(true);
		}

		public void RecoverDataset()
		{
			var andFriends = DatasetAndFriends;
			andFriends.RecoverDataset();
			SetActiveColumnAndRow(PointAdditions.FromColumnAndRow(0, 1));
			UpdateAllContent(true);
			UpdateTitleBar(true);
		}

		public override void RightButtonPressed()
		{
			var state = GetDeleteRecoverState();
			var previous = PreviousDeleteRecoverState;
			// Acts only when the state matches the one on the bar, so the press performs the
			// action the button's title shows; any other state value reaches the debug breakpoint.
			if (state == previous)
			{
				switch (state)
				{
					case DeleteRecoverState.Delete:
						DeleteDataset();
						break;
					case DeleteRecoverState.Recover:
						RecoverDataset();
						break;
					default:
						CommonDebug.ShouldNeverHappenBreakpoint();
						break;
				}
			}
		}

		public void HandleSystemDeleteKeypress()
		{
			// Keyboard input is applied through the same command objects, which act on this
			// context via ExecuteAndUpdate.
			var command = new DeleteTokenCommand();
			command.ExecuteAndUpdate(this);
		}

		public void InsertTextFromSystemKeypress(string text)
		{
			var command = new InsertStringCommand(text);
			command.ExecuteAndUpdate(this);
		}

		public void CellTapped(Point columnAndRow)
		{
			SetActiveColumnAndRow(columnAndRow);
			RequestLayoutUpdates();
		}

		/// <summary>
		/// Built by GetCurrentExpression for the editing cell and cleared each time the editing
		/// cell is set.
		/// </summary>
		TokenExpressionGenericPropertyStore _CurrentGenericPropertyStore { get; set; }

		public void UpdateText(Point columnAndRow, AbstractExpressionUIState state)
		{
			var typed = state as TextExpressionUIState;
			var contentElement = GetTextGridContentElement();
			// The title bar is refreshed after each cell edit, but UpdateTitleBar rebuilds it only
			// if the delete/recover state changed.
			contentElement.UpdateText(columnAndRow, typed);
			UpdateTitleBar(true);
		}

		public void UpdateText(Point columnAndRow, IGetDisplay<AbstractExpressionUIState> stateGetter)
		{
			// Called from the store's change callback: resolves the current display state and
			// forwards it to the overload above.
			var state = stateGetter.GetDisplay();
			UpdateText(columnAndRow, state);
		}

		public void SetActiveColumnAndRow(Point columnAndRow, EditableTextGridScrollContainerElement containerElement = null)
		{
			// Falls back to looking up the container when none is supplied.
			if (containerElement == null)
			{
				containerElement = GetTextGridContainerElement();
			}
			var element = containerElement.ContentElement;
			var dataset = Dataset;
			var datum = dataset.GetDatum(columnAndRow, false);
			if (datum == null)
			{
				// A cell with no datum is shown from a new, empty TokenExpression.
				datum = new TokenExpression();
			}
			var state = ExpressionUIStateFactories.Text.SpecificFromToken(datum);
			element.UpdateText(columnAndRow, state);
			// Must follow the text update above; the cached store is cleared even for the same cell.
			EditingColumnAndRow = columnAndRow;
			ClearStore();
			// The cell's frame is the scroll target, so selecting a cell off screen scrolls it
			// into view.
			var rect = element.ContentElement.FrameForCell(columnAndRow);
			var scrollModel = new ScrollViewScrollPosition(rect);
			var model = new ScrollViewScrollModel(scrollModel, true);
			containerElement.RequestScroll(model);
		}

		public TokenExpressionGenericPropertyStore CreateStringStore(Point columnAndRow)
		{
			var dataset = Dataset;
			// Unlike SetActiveColumnAndRow, this reads the datum with the flag set to true; the
			// store is given a callback that redraws this cell, plus ClearCache.
			var datum = dataset.GetDatum(columnAndRow, true);
			var result = TokenExpressionGenericPropertyStore.Create
			(
				(stateGetter) =>
				{
					UpdateText(columnAndRow, stateGetter);
				},
				datum,
				ClearCache
			);
			return result;
		}

		/// <summary>
		/// Returns null when nothing is being edited. For example, editing (0,1) caches a store;
		/// MoveDown selects (0,2), which clears it, so the next call builds a store for (0,2).
		/// </summary>
		public override TokenExpressionGenericPropertyStore GetCurrentExpression()
		{
			var result = _CurrentGenericPropertyStore;
			if (result == null)
			{
				var current = EditingColumnAndRow;
				if (current != null)
				{
					result = CreateStringStore(current.Value);
					_CurrentGenericPropertyStore = result;
				}
			}
			return result;
		}

		public bool MoveUp()
		{
			var result = MoveActiveFieldBy(0, -1);
			return result;
		}

		public bool MoveDown()
		{
			var result = MoveActiveFieldBy(0, 1);
			return result;
		}

		public bool MoveFieldLeft()
		{
			var result = MoveActiveFieldBy(-1, 0);
			return result;
		}

		public bool MoveFieldRight()
		{
			var result = MoveActiveFieldBy(1, 0);
			return result;
		}

		/// <summary>
		/// Returns false and leaves the selection alone when nothing is being edited or the target
		/// has a negative coordinate, e.g. MoveFieldLeft from (0,1) would give (-1,1); no upper
		/// bound is checked here.
		/// </summary>
		bool MoveActiveFieldBy(Point delta)
		{
			var current = EditingColumnAndRow;
			var result = false;
			if (current != null)
			{
				var oldPoint = current.Value;
				var newPoint = oldPoint.Plus(delta);
				if ((newPoint.X >= 0) && (newPoint.Y >= 0))
				{
					SetActiveColumnAndRow(newPoint);
					RequestLayoutUpdates();
					result = true;
				}
			}
			return result;
		}

		bool MoveActiveFieldBy(int dx, int dy)
		{
			var result = MoveActiveFieldBy(new Point(dx, dy));
			return result;
		}

		public override void OnPause()
		{
			base.OnPause();
			// Runs after the base pause handling, so the current dataset is saved every time this
			// screen pauses.
			StaticStatsDatasets.SaveCurrentDatasetAndFriends();
		}

		public override bool IsBookmark()
		{
			return true;
		}
	}
}
