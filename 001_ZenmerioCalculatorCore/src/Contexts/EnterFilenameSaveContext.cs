/*
 * Collects a filename and saves the calculator state under it. The screen shows two rows: an
 * editable filename bound to the Filename property, and a Save action. Choosing Save lazily builds
 * a timer with an interval of 200 whose callback, SaveTimerFired, hops to the main thread and
 * calls ReallyPerformSave. It then posts a StoreOpened notification with this context as sender.
 */
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Timers;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class EnterFilenameSaveContext : WindowModelListScreenContext
	{
		TextWithCursor Filename { get; set; } = new TextWithCursor();
		Timer SaveTimer { get; set; }
		
		public EnterFilenameSaveContext(IGetWindowModel source) : base(source)
		{
		}
		/// <summary>
		/// Blank or whitespace-only input falls back to the default filename, which is the same
		/// value passed to the filename row. The save is started without awaiting, so Pop runs at
		/// once and the screen closes before the write finishes.
		/// </summary>
		void ReallyPerformSave()
		{
			var filename = Filename.GetText();
			if (string.IsNullOrWhiteSpace(filename))
			{
				filename = FileModel.UserFiles.GetDefaultFilename();
			}
			var afterSaveAction = FileModel.UserFiles.AvailableFilesLoadAction;
			TaskAdditions.DoNotAwait(FileModel.UserFiles.SaveAs(this, filename, true, afterSaveAction));
			this.Pop();
		}
		void SaveTimerFired()
		{
			this.PerformOnMainThread(() =>
			{
				ReallyPerformSave();
			}, true);
		}
		void PerformSave()
		{
			if (SaveTimer == null)
			{
				SaveTimer = new Timer(SaveTimerFired, 200);
			}
			WJNotificationCenter.DefaultCenter.Post(NotificationKey.StoreOpened, this);
		}
		IListItem GetFilenameListItem()
		{
			var defaultString = FileModel.UserFiles.GetDefaultFilename();
			var retval = ListItems.EditableText(() => this.Filename,
				twc => this.Filename = twc,
				"Filename", defaultString);
			return retval;
		}
		IListItem SaveListItem()
		{
			var context = this;
			return ListItems.Selectable("Save", () => context.PerformSave());
		}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new string[] { "Save as" });
		}
		public override IEnumerable<IListItem> GetRowsForModel()
		{
			yield return GetFilenameListItem();
			yield return SaveListItem();
		}
	}
}
