/*
 * Offers two choices for an existing save at RawPath, which is also shown as the title: overwrite
 * it again, or swap it with its backup. Both rows start their file operation without awaiting and
 * pop the screen at once.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class SaveOptionsContext : WindowModelListScreenContext
	{
		public string RawPath { get; set; }
		

		public SaveOptionsContext(IGetWindowModel window, string rawPath) : base(window)
		{
			RawPath = rawPath;
		}
		public IListItem SaveAgainItem()
		{
			var context = this;
			// Saves to RawPath itself, using the same after-save action as the other saves; the
			// row's hint warns that the old backup is permanently deleted.
			return ListItems.Selectable(new TextWithHint("Save again", "old backup will be permanently deleted"),
										() =>
			{
				var saveAfterSaveAction = FileModel.UserFiles.AvailableFilesLoadAction;
				TaskAdditions.DoNotAwait(FileModel.UserFiles.SaveAs(context, context.RawPath, true, saveAfterSaveAction));
				context.Pop();
			});
		}
		public IListItem RecoverDeletedItem()
		{
			var context = this;
			return ListItems.Selectable(new TextWithHint("Recover replaced version", "effectively swaps your save with the backup"), () =>
			{
				// Unlike the delete in PeekContext, this MoveToBackup call passes true, true,
				// false and no completion callback.
				TaskAdditions.DoNotAwait(FileModel.UserFiles.MoveToBackup(context.RawPath, true, true, false, null));
				context.Pop();
			});
		}
		public override IEnumerable<IListItem> GetRowsForModel()
		{
			yield return SaveAgainItem();
			yield return RecoverDeletedItem();
		}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new string[] { RawPath });
		}

		public override Common.Graphics.Bars.BarPositioningStrategy GetAdPositioningStrategy()
		{
			return Common.Graphics.Bars.BarPositioningStrategies.BottomFixed;
		}
	}
}
