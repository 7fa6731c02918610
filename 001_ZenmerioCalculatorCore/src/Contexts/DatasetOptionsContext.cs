/*
 * Offers actions on one dataset screen (clear, recover, copy and paste) plus two help pages. Each
 * row calls into ContentContext and then pops, reloads or pushes a text screen. After a copy,
 * HasCopied is set and Reload rebuilds the rows, so the copy row turns into confirmation text.
 * Paste deletes the dataset first, which the row's hint describes as recoverable, and then pastes.
 */
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{    
	internal partial class DatasetOptionsContext : ActionListScreenContext
	{
		private const string HelpFilePath = "Help.Stats.DatasetCopyPasteFormat.txt";
		private const string ProgrammaticDataPath = "Help.Stats.GeneratingDataAutomatically.txt";    

		/// <summary>
		/// Kept per instance, so a newly opened options screen offers copying again.
		/// </summary>
		private bool HasCopied { get; set; }

		public DatasetOptionsContext(DatasetContext content)
		{
			ContentContext = content;
		}

		/// <summary>
		/// The dataset screen these options act on.
		/// </summary>
		public DatasetContext ContentContext { get; set; }

		private IListItem ClearListItem()
		{
			return ListItems.Selectable<DatasetOptionsContext>("Clear entire dataset",
				ctx => 
				{
					ctx.ContentContext.DeleteDataset();
					ctx.Pop();
				});
		}

		private IListItem RecoverListItem()
		{
			return ListItems.Selectable<DatasetOptionsContext>(new TextWithHint("Recover deleted dataset", "recover again to undo"),
				ctx => 
				{
					ctx.ContentContext.RecoverDataset();
					ctx.Pop();
				});
		}

		private IListItem CopyListItem()
		{
			if (HasCopied)
			{
				return ListItems.Text("Dataset copied! You can paste to another dataset, or into another app");
			}
			else
			{
				return ListItems.Selectable<DatasetOptionsContext>("Copy entire dataset",
					ctx => 
					{
						ctx.ContentContext.CopyEntireDataset();
						ctx.HasCopied = true;
						ctx.Reload();
					});
			}
		}

		private IListItem PasteListItem()
		{
			return ListItems.Selectable<DatasetOptionsContext>(new TextWithHint("Paste entire dataset", "overwrites old data. Recover available."),
				ctx => 
				{
					ctx.ContentContext.DeleteDataset();
					// Popping is left to the callback, so this screen stays open until
					// PasteEntireDataset invokes it.
					ctx.ContentContext.PasteEntireDataset(() => ctx.Pop());
				});
		}

		private IListItem CopyPasteInfoListItem()
		{
			return ListItems.Selectable<DatasetOptionsContext>("Copy paste format info",
				ctx => 
				{
					var nextToPush = TextScreenContexts.FromAppProvider(HelpFilePath, new string[] { "Format" });
					ctx.Push(nextToPush);
				});
		}

		private IListItem ProgrammaticDataListItem()
		{
			return ListItems.Selectable<DatasetOptionsContext>("Generating data from functions",
				ctx => 
				{
					var nextToPush = TextScreenContexts.FromAppProvider(ProgrammaticDataPath, new [] { "Automatic data", "Auto data" });
					ctx.Push(nextToPush);
				});
		}

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			yield return ClearListItem();
			yield return RecoverListItem();
			yield return CopyListItem();
			yield return PasteListItem();
			yield return CopyPasteInfoListItem();
			yield return ProgrammaticDataListItem();
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new [] { "Dataset Options" });
		}
	}
}
