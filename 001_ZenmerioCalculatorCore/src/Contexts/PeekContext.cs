/*
 * Previews a saved calculator file before it is loaded and lets the user delete it. The
 * constructor builds a separate CalculatorWindowModel over the given store and table cache, loads
 * its datasets and gives it light-background calculator styles. The rows read from that preview
 * model, not the live one. RightButtonPressed, wired to the title bar's delete button, records the
 * deletion on the enclosing LoadContext and moves the file to backup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Calculator.Core.Json;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Navigation;
using Zenmerio.DataLayer.UserData;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Maths.Stats;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class PeekContext : WindowModelListScreenContext
	{
		public IStore Store { get; set; }
		public TableCache Tables { get; set; }
		public string RawPath { get; set; }
		public CalculatorWindowModel PeekWindowModel { get; set; }

		public PeekContext(IGetWindowModel window, 
						   IStore store,
						   TableCache cache,
						   string rawPath) : base(window)
		{
			var settings = Settings.New(SettingsSetupTypes.TableCache(cache, store.GetStoreGetter(), true));
			var peekWindowModel = new CalculatorWindowModel(store,
															store,
															settings,
															cache,
															null,
															false);
			peekWindowModel.GetDatasetStore().Load();
			peekWindowModel.GetStyleSheetsViaWM().CalculatorInput = CalculatorStyleSheets.LightBackgroundCalculatorInput;
			peekWindowModel.GetStyleSheetsViaWM().CalculatorOutput = CalculatorStyleSheets.LightBackgroundCalculatorOutput;
			PeekWindowModel = peekWindowModel;
			Store = store;
			Tables = cache;
			RawPath = rawPath;
		}
		/// <summary>
		/// The LoadContext ancestor receives a human-friendly undo message and the deleted path
		/// before the move starts. The screen pops only in the move's completion callback, and any
		/// exceptions from that pop are ignored.
		/// </summary>
		public override void RightButtonPressed()
		{
			var path = RawPath;
			var loadContext = this.FindAncestor<LoadContext>();
			var humanFriendlyString = GetHumanFriendlyString();
			loadContext.UpdateLastAction($"You deleted {humanFriendlyString}");
			loadContext.LastDeletedPath = path;
			TaskAdditions.DoNotAwait(FileModel.UserFiles.MoveToBackup(path, false, false, true, () =>
			{
				this.PopIgnoreExceptions();
			}));
		}
		/// <summary>
		/// Strips the extension from RawPath and reverses the filename escaping. The result is the
		/// name shown in the title and in the delete message.
		/// </summary>
		string GetHumanFriendlyString()
		{
			var rawPath = this.RawPath;
			var mungedPath = PathProvider.Current.GetFileNameWithoutExtension(rawPath);
			var retval = CustomEscapings.HumanFriendlyFilenameManyToOne.Unescape(mungedPath);
			return retval;
		}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			var humanFriendlyString = GetHumanFriendlyString();
			var retval = TitleBarInfos.WithButtons(new List<string>() { humanFriendlyString },
													 "delete", null);
			return retval;
		}
		/// <summary>
		/// Reads the History array from the preview model's Calculator table and drops entries that
		/// fail IsValid. It shows only the last remaining entry; if none remain, a placeholder row
		/// says the calculator screen is empty.
		/// </summary>
		IListItem CalculatorSampleListItem()
		{
			var calculatorFL = PeekWindowModel.GetKeyValueTableNamed("Calculator", true);
			var op = DictionaryOperations.Load(calculatorFL);
			var converter = ExpressionAttributeConverters.HistoryEntry;
			var histList =
					op.PerformArrayList(null,
										entry => converter.ToAttribute(entry),
										(dict,i) =>dict.Accept(converter),
										"History",
										null);
			histList.RemoveAll(e => !e.IsValid());
			var lastEntry = histList.LastOrDefault();
			if (lastEntry == null)
			{
				return ListItems.TextWithHint("[Calculator screen is empty]");
			}

			var editableListItem = InputOutputPairListItems.CreateOrRecycleCalculator(null, null, lastEntry);
			var inputs = editableListItem.Inputs;
			IGetWindowModel chainable = PeekWindowModel;
			editableListItem.ApplyWindowModel(chainable);
			return editableListItem;
		}
		/// <summary>
		/// Left empty, so tapping a preview row does nothing.
		/// </summary>
		public override void SelectItem(IListItem selectedItem, int position, Object data)
		{
		}
		/// <summary>
		/// Yields up to four nonempty equations of the equations-tab type, each with no selection
		/// action; the type falls back to Function when graph settings are missing. Then comes the
		/// calculator sample, then one summary row for each dataset with more than one row.
		/// </summary>
		public override IEnumerable<IListItem> GetRowsForModel()
		{
			var window = this.PeekWindowModel;
			var expStore = window.GetExpressionStore();
			var defaultType = window.GetGraphSettingsViaWM()?.EquationsTabType ?? UserExpressionType.Function;
			var someUserEquations = expStore.AllNonempty(defaultType, true).Take(4);
			foreach (var equation in someUserEquations)
			{
				var eqnItem = new EquationListItem(equation,
												   window,
												   UserExpressionDisplayType.List);
				eqnItem.SetSelectionAction(ContextActions.None);
				yield return eqnItem;
			}
			yield return CalculatorSampleListItem();
			var sdStore = window.GetDatasetStore();
			foreach (var dsf in sdStore.AllDatasetAndFriends())
			{
				var eh = dsf?.Dataset;
				if (eh != null)
				{
					// A dataset with a single row is skipped. One with 3 rows and 2 columns gets a
					// hint that joins its two pluralized counts with a semicolon.
					var rows = eh.NRows();
					if (rows > 1)
					{
						var cols = eh.Columns.Count;
						var title = eh.GetTitle();
						var rowCount = "row".PluralString(rows, true);
						var colCount = "column".PluralString(cols, true);
						yield return new TextWithHintListItem(title, $"{rowCount}; {colCount}");
					}
				}
			}
		}
		public override BarPositioningStrategy GetAdPositioningStrategy()
		{
			return BarPositioningStrategies.BottomFixed;
		}
	}
}
