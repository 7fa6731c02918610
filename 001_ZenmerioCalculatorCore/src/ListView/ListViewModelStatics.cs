/*
 * Static builders that turn calculator data into list view section models for equation lists, the
 * game's equation list, polynomial solver choices, single and multi pick lists, reference browsing
 * and game history. Most builders make one list item per source entry, collect them in a plain
 * list or in a ManagedList from DefaultManagedList, and hand that list to a section model along
 * with a TitleBarInfo and a context. FromInputOutputPairList either builds a new model or updates
 * a recycled one, then binds its cells to the history context. ReferenceModel loads page and
 * subject rows from SQLite by parent id, filters them again in memory and sorts them by their
 * Sequence value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MathNet.Numerics.LinearAlgebra.Double;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Collections;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Calculator.Resources;
using Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame;

using Zenmerio.Common.UserData;
using SQLitePCL;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Navigation;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core.ListView
{
	public static class ListViewModelStatics
	{

		/// <summary>
		/// A null argument gives an empty list; otherwise the items are copied with ToList, so
		/// later changes to the source sequence do not reach the managed list.
		/// </summary>
		public static ManagedList<IListItem> DefaultManagedList(IEnumerable<IListItem> items = null)
		{
			var list = items == null ? new List<IListItem>() : items.ToList();
			var managedList = new ManagedList<IListItem>(null, null, DefaultResetOperator, list);
			return managedList;
		}

		public static ManagedListWithUpdates<IListItem> DefaultManagedListWithUpdates(
			IEnumerable<IListItem> items = null
		)
		{
			var managedList = DefaultManagedList(items);
			var managedListWithUpdates = new ManagedListWithUpdates<IListItem>(managedList);
			return managedListWithUpdates;
		}

		/// <summary>
		/// Gives the pixel height of 0.4 inch on the main screen, recomputed on every read.
		/// </summary>
		public static float DefaultMinimumRowHeight
		{
			get
			{
				var mainScreen = Screen.MainScreen;
				var minimumRowHeight = mainScreen.ScreenInches(0.4f);
				return minimumRowHeight;
			}
		}

		/// <summary>
		/// Each read returns a new delegate. It calls GetElement, which for an AbstractListItem
		/// first creates and caches the element if none exists, and then clears the caches of that
		/// element's whole tree for all child types.
		/// </summary>
		public static Action<IListItem> DefaultResetOperator
		{
			get
			{
				return
					item =>
					{
						var element = item.GetElement();
						element.ClearAllCachesTree(ElementChildTypes.All);
						return;
					};
			}
		}

		/// <summary>
		/// A do-nothing operator for lists whose items need no reset work.
		/// </summary>
		public static Action<IListItem> EmptyOperator
		{
			get
			{
				return
					item =>
					{
						return;
					};
			}
		}

		/// <summary>
		/// With no model to recycle, pending changes are applied and a new model is built without a
		/// title bar. Otherwise the existing model is updated from the list, and the items in
		/// PendingChanges.Adds are bound to the context.
		/// </summary>
		public static ListViewSectionModel FromInputOutputPairList(
			ManagedListWithUpdates<IListItem> list,
			DisplayHistoryContext context,
			ListViewSectionModel recycleMe = null
		)
		{
			if(recycleMe == null)
			{
				list.ApplyChanges(true);
				recycleMe = new ListViewSectionModel(list, null, context);
			}
			else
			{
				recycleMe.Update(list);
				var addedItems = list.PendingChanges.Adds;
				foreach(var item in addedItems)
				{
					var inputOutputItem = item as InputOutputPairListItem;
					if(inputOutputItem != null)
					{
						inputOutputItem.BindElementToContext(context);
					}
				}
			}
			//invalidate the inputOutputItems since they are referencing the output of the evaluators
			var cells = recycleMe.Cells;
			// The cast result is used without a null check, so every cell is expected to be an
			// InputOutputPairListItem.
			foreach(var cell in cells)
			{
				var inputOutputItem = cell as InputOutputPairListItem;
				inputOutputItem.BindElementToContext(context);
			}
			return recycleMe;
		}

		/// <summary>
		/// Only the first equation gets a GameEquationListItem tied to the game context; the others
		/// are plain EquationListItems. Each item's Index is its position in the list.
		/// </summary>
		public static GameEquationsListViewSectionModel GameEquationListViewSectionModel(GameEquationListContext gameContext)
		{
			var equations = gameContext.Equations;
			var tabMode = gameContext.GraphType;
			var count = equations.Count;
			var defaultManagedList = ListViewModelStatics.DefaultManagedList();
			for(var i = 0; i < count; i++)
			{
				var equation = equations[i];
				EquationListItem item;
				if( i == 0)
				{
					item = new GameEquationListItem(equation, gameContext);
				}
				else
				{
					item = new EquationListItem(equation);
				}
				item.Index = i;
				defaultManagedList.Add(item);
			}

			var titleBarInfo = gameContext.GetTitleBarInfo();
			var result = new GameEquationsListViewSectionModel(defaultManagedList, titleBarInfo, gameContext);
			return result;
		}

		public static EquationsListViewSectionModel EquationListViewSectionModel(EquationListContext context)
		{
			var equations = context.Equations;
			var tabMode = context.GraphType;
			var count = equations.Count;
			var nEquations = StaticUserExpressions.NEquations(tabMode);
			var defaultManagedList = ListViewModelStatics.DefaultManagedList();
			for(var i = 0; i < count; i++)
			{
				var equation = equations[i];
				var item = new EquationListItem(equation);
				// Integer division groups consecutive equations into blocks of count / nEquations.
				// For example, with count 6 and nEquations 3 the block size is 2, giving indices
				// 0,0,1,1,2,2. If count is below nEquations, the block size is 0 and the division
				// throws DivideByZeroException.
				item.Index = i / (count / nEquations);
				defaultManagedList.Add(item);
			}

			var titleBarInfo = context.GetTitleBarInfo();
			var result = new EquationsListViewSectionModel(defaultManagedList, titleBarInfo, context);
			return result;
		}

		internal static ListViewSectionModel PolynomialSolverListViewSectionModel(PolynomialSolverListContext context)
		{
			// The loop builds selection items for the values 1 through 10.
			var count = 10;
			var items = new List<IListItem>();
			for(var i = 1;
				i <= count;
				i++)
			{
				items.Add(CalculatorListItems.PolynomialSolverSelectionListItem(i));
			}
			var titleBarInfo = new TitleBarInfo("Polynomial Solvers");
			var result = new ListViewSectionModel(items, titleBarInfo, context);
			return result;
		}

		public static ListPickDetailListItem ListPickDetailItem(ListPickModel lpModel, int index)
		{
			var selected = lpModel.GenericProperty.Value;
			// The item's selected flag compares the row index with GenericProperty.Value.
			var isSelected = index == selected;
			var displayString = lpModel.GetDisplayString(index);
			var cell = new ListPickDetailListItem(displayString, isSelected);
			return cell;
		}

		public static ListViewSectionModel ListPickDetailSectionModel(
			ListPickModel lpModel, IListSelectionHandler context)
		{
			var cells = new List<IListItem>();
			var count = lpModel.Count;
			var selected = lpModel.Value;
			for(var i = 0; i < count; i++)
			{
				var cell = ListPickDetailItem(lpModel, i);
				// Here the selection is read from lpModel.Value, and the matching row also gets
				// the Other accessory.
				if(i == selected)
				{
					cell.AccessoryType = AccessoryType.Other;
				}
				cells.Add(cell);
			}
			var titleBarInfo = lpModel.GetTitleBarInfo();
			return new ListViewSectionModel(cells, titleBarInfo, context) { MinimumRowHeight = DefaultMinimumRowHeight};
		}

		public static ListViewSectionModel BitArrayMultiPickListViewSectionModel(
			ListMultiPickModel lmpModel, IListSelectionHandler context)
		{
			var count = lmpModel.Count;
			var titleBarInfo = lmpModel.GetTitleBarInfo();
			var bitArray = lmpModel.BitArray;
			var itemList = new List<IListItem>();
			for(var i = 0;
				i < count;
				i++)
			{
				var text = lmpModel.GetDisplayString(i);
				// A for loop variable is shared by all iterations, so the index is copied into
				// rowIdx. Without the copy, every getter and setter closure would see the final
				// value of i.
				var rowIdx = i;
				var item = new BooleanSettingsListItem(
						() => bitArray.GrowAndGet(rowIdx),
						(b) => bitArray.GrowAndSet(rowIdx, b),
						text
					);
				itemList.Add(item);
			}
			var result = new ListViewSectionModel(itemList, titleBarInfo, context);
			return result;
		}

		/// <summary>
		/// Scores an image version against a target height of 30% of the desired height. Lower
		/// scores are better, and versions taller than the target are excluded with float.MaxValue.
		/// For a desired height of 100 the target is 30: a version 24 high scores 6, and one 35
		/// high scores MaxValue. The local named width holds the version's height.
		/// </summary>
		public static float VersionErrorFunction(ImageVersion version, System.Drawing.SizeF desiredSize)
		{
			var width = version.Size.Height;
			var desiredHeight = desiredSize.Height * 0.30f;
			if(width > desiredHeight)
			{
				return float.MaxValue;
			}
			return desiredHeight - width;
		}

		public static Func<ContextAction> FunctionListEntrySelectionActionGetter(DefaultTableEntry<int> entry)
		{
			// The action is built only when the getter is invoked. If the payload has no string
			// under Html, a ReferenceContext for the entry's key and ID is pushed. Otherwise a
			// child web screen context is pushed.
			return
				() =>
				{
					var payload = entry.SQLitePayload;
					string html;
					payload.TryGetValue("Html", out object obj);
					html = obj as string;
					IScreenContext context;
					if(html == null)
					{
						var eqName = entry.Key;
						var id = entry.ID;
						context = new ReferenceContext(eqName, id);
						return new PushContextAction(context);
					}
					context = ScreenContextFactory.ChildWebScreenContext(entry);
					return new PushContextAction(context);
				};
		}

		/// <summary>
		/// An int is returned unchanged and a long is cast to int. Any other value, null included,
		/// gives -1.
		/// </summary>
		static int IntegerValueOrMinus1(object obj)
		{
			//wierd because it changes from downloaded to test from int to long
			if(obj is int)
			{
				return (int)obj;
			}
			if(obj is long)
			{
				return (int)((long)obj);
			}
			return -1;
		}

		static bool ObjectRepresentsInteger(object obj, int integer)
		{
			// Because -1 is also the fallback, an integer of -1 matches any value that is neither
			// int nor long, such as a null column.
			var currentID = ListViewModelStatics.IntegerValueOrMinus1(obj);
			var isSameID = currentID == integer;
			return isSameID;
		}

		static bool ValueForKeyRepresentsInteger(Dictionary<string, object> dict, string key, int integer)
		{
			if(dict.TryGetValue(key, out object obj)
				&& ObjectRepresentsInteger(obj, integer))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Makes a submenu row titled with the entry's key, at least 0.25 inch tall, and pairs it
		/// with the entry's Sequence value. The dictionary indexer requires the Sequence key to be
		/// present. A non-integer Sequence pairs as -1.
		/// </summary>
		static Tuple<IListItem, int> ListEntryWithSequence(DefaultTableEntry<int> entry)
		{
			var sequenceKey = "Sequence";
			var payload = entry.SQLitePayload;
			var eqName = entry.Key;

			var eqNameTextHint = new TextWithHint(eqName, string.Empty);
			var elementWithDisclosureIndicatorHint = new TextWithHintElementWithAccessory(eqNameTextHint, AccessoryType.Submenu)
			{
				MinHeight = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.25f),
			};
			var item = new ConcreteListItem(elementWithDisclosureIndicatorHint);
			item.SelectionActionGetter = ListViewModelStatics.FunctionListEntrySelectionActionGetter(entry);
			item.AccessoryType = AccessoryType.Submenu;

			var sequenceObj = payload[sequenceKey];
			var sequenceInt = ListViewModelStatics.IntegerValueOrMinus1(sequenceObj);

			var tuple = new Tuple<IListItem, int>(item, sequenceInt);
			return tuple;
		}

		public static ListViewSectionModel ReferenceModel(ReferenceContext context, int id)
		{
			var subjectTable = SQLiteTables.GetSubjectTable();
			var pageTable = SQLiteTables.GetPageTable();
			var pcKey = "PageCategoryID";
			var parentKey = "ParentID";
			using( var connection = CalculatorSQLiteHelper.NewReferenceConnection )
			{
				// An id of -1 selects root rows, giving the clause "WHERE PageCategoryID is NULL".
				// An id of 5 gives "WHERE PageCategoryID=5". The connection is disposed once both
				// tables are loaded.
				var equalsID = id == -1 ? " is NULL" : "=" + id.ToString();
				pageTable.LoadExisting(connection, "WHERE " + pcKey + equalsID);
				subjectTable.LoadExisting(connection, "WHERE " + parentKey + equalsID);
			}
			var pageEntries = pageTable.GetEntriesEnumerable();
			var subjectEntries = subjectTable.GetEntriesEnumerable();
			// The loaded entries are filtered again in memory. For id -1, null column values still
			// pass, because IntegerValueOrMinus1 maps them to -1.
			var pagesWithoutSequence = pageEntries.Where((entry) => 
			{
				var payload = entry.SQLitePayload;
				if(ValueForKeyRepresentsInteger(payload, pcKey, id))
				{
					return true;
				}
				return false;
			}
			);
			var subjects = subjectEntries.Where((entry) =>
			{
				var payload = entry.SQLitePayload;
				if(ValueForKeyRepresentsInteger(payload, parentKey, id))
				{
					return true;
				}
				return false;
			}
			);
			var entriesWithoutSequence = pagesWithoutSequence.ToList();
			entriesWithoutSequence.AddRange(subjects);

			var listItemsWithSequence = new List<Tuple<IListItem, int>>();
			foreach(var entry in entriesWithoutSequence)
			{
				var itemWithSequence = ListViewModelStatics.ListEntryWithSequence(entry);
				listItemsWithSequence.Add(itemWithSequence);
			}

			// OrderBy is a stable sort, so entries with equal Sequence values keep the order of
			// pages first, then subjects. Entries whose Sequence maps to -1 sort ahead of
			// sequences 0 and above.
			var pagesWithSequenceQuery = listItemsWithSequence.OrderBy((t) => t.Item2);
			var pagesWithSequence = pagesWithSequenceQuery.ToList();

			var listItemsQuery = pagesWithSequence.Select((t) => t.Item1);
			var listItems = listItemsQuery.ToList();


			var titleBarInfo = new TitleBarInfo("Reference");
			return new ListViewSectionModel(listItems, titleBarInfo, context) { MinimumRowHeight = DefaultMinimumRowHeight };
		}

		public static IElement GetGameHistoryTitleElement()
		{
			IElement result = new GameHistoryTitleElement();
			return result;
		}

		/// <summary>
		/// Builds elements rather than list items: a title element first, then one padded row per
		/// turn in history order. The model is paired with an EmptyListSelectionHandler.
		/// </summary>
		public static ListViewSectionModel GuessMyFunctionGameHistoryListViewModel(List<GuessMyFunctionGameTurnHistory> history)
		{
			var listItems = new List<IElement>();

			var titleElement = ListViewModelStatics.GetGameHistoryTitleElement();
			listItems.Add(titleElement);
			foreach(var turn in history)
			{
				var rowElement = new GameHistoryRowElement(turn);
				rowElement.Padding = ThicknessF.ProportionalThicknessCM(0.2f, 0.1f, 0.2f, 0.1f);
				listItems.Add(rowElement);
			}
			var titleBarInfo = new TitleBarInfo("History");
			var model = new ListViewSectionModel(listItems, titleBarInfo, new EmptyListSelectionHandler());
			return model;
		}
	}
}
