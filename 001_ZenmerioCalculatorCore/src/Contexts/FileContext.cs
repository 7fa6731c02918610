/*
 * Builds the File menu screen. Its rows come from GetOrCreateListItem, keyed by title and backed
 * by the factories in LoadSaveListItems. Which rows appear depends on the platform and on the
 * SeesBeyondDefaultFolder flag given at construction. The list ends with an undo row driven by the
 * LastAction this context reports through IGetLastAction.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common.Timers;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal class FileContext : WindowModelListScreenContext, IGetLastAction
	{
		public bool SeesBeyondDefaultFolder { get; set; }
		/// <summary>
		/// Starts as LastActions.None(). GetLastAction hands this value to the undo row that
		/// GetRowsForModel builds via ListItems.LastAction(this, ...).
		/// </summary>
		LastAction _LastAction { get; set; } = LastActions.None();

		public FileContext(IGetWindowModel source, bool seesBeyondDefaultFolder) : base(source)
		{
			SeesBeyondDefaultFolder = seesBeyondDefaultFolder;
		}
		public LastAction GetLastAction()
		{
			return _LastAction;
		}

		public IListItem LoadItem()
		{
			var retval = this.GetOrCreateListItem("Load Calculator state",
												() => LoadSaveListItems.CreateLoadItem(this));
			return retval;
		}
		public IListItem SaveItem()
		{
			var retval = this.GetOrCreateListItem("Save Calculator state",
												() => LoadSaveListItems.CreateSaveItem(this));
			return retval;
		}
		public IListItem EmailItem()
		{
			var retval = this.GetOrCreateListItem("Email Calculator state",
												() => LoadSaveListItems.CreateEmailItem(this));
			return retval;
		}
		public IListItem SaveAnywhereItem()
		{
			var retval = this.GetOrCreateListItem("Save anywhere",
				() => LoadSaveListItems.CreateSaveAnywhereItem(this));
			return retval;
		}
		/// <summary>
		/// The order is fixed: load, then save, then email only when the OS can send mail, then
		/// save anywhere only when SeesBeyondDefaultFolder is set, then the file format setting.
		/// The undo row comes last and is skipped when ListItems.LastAction returns null.
		/// </summary>
		public override IEnumerable<IListItem> GetRowsForModel()
		{
			yield return LoadItem();
			yield return SaveItem();
			var os = WJOperatingSystem.Current;
			if (os.CanSendEmail())
			{
				yield return EmailItem();
			}
			if (this.SeesBeyondDefaultFolder)
			{
				yield return SaveAnywhereItem();
			}
			yield return SettingsListItems.GraphcalcFileFormatRow();
			var tapVerb = os.TapVerb(true);
			var undoItem = ListItems.LastAction(this, $" {tapVerb} to undo.");
			if (undoItem != null)
			{
				yield return undoItem;
			}
		}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new string[] { "File" });
		}
		public override ReloadType GetDefaultReloadTypeOnResume()
		{
			return ReloadType.Full;
		}
		public override BarPositioningStrategy GetAdPositioningStrategy()
		{
			return BarPositioningStrategies.BottomFixed;
		}
	}
}
