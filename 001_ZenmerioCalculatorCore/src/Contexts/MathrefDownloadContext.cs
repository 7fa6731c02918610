/*
 * Builds the screen that lists reference packages available for download. Every resume runs Setup,
 * which subscribes to the package-refreshed and downloaded-references notifications and requests
 * the package list without forcing a refetch. Either notification triggers an any-thread reload.
 * Rows are a status row picked from MathrefDownloadModel.State, one download row per available
 * package, and then contribute and report rows. Null rows are filtered out before display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Resources;
using Zenmerio.Model.ReferenceEditor;
using static Zenmerio.Common.Notifications.NotificationKey;
using static Zenmerio.Common.Graphics.ListView.ListItems;
using static Zenmerio.Calculator.Core.ListView.CalculatorListItems;
using static Zenmerio.Common.WJOperatingSystem;
using static Zenmerio.Common.Navigation.ContextActions;
using static Zenmerio.Calculator.Core.Contexts.WebScreenContexts;
using static Zenmerio.Common.Contexts.TextScreenContexts;

namespace Zenmerio.Calculator.Core.Contexts
{
	public class MathrefDownloadContext : ActionListScreenContext
	{
		public void Setup()
		{
			SetupNotifications();
			// Retry rows pass true to force a refetch; this non-forced request runs on every
			// resume.
			MathrefDownloadModel.GetAvailablePackages(false);
		}

		public void SetupNotifications()
		{
			var defaultNotificationCenter = WJNotificationCenter.DefaultCenter;
			defaultNotificationCenter.ConditionallyAddObserver(this, MathrefPackageRefreshed, () =>
			{
				AnyThreadReload();
			});
			defaultNotificationCenter.ConditionallyAddObserver(this, RefreshedDownloadedReferences, () =>
			{
				AnyThreadReload();
			});
		}

		public override void OnResume()
		{
			// Setup runs before the base resume handling, so the subscriptions and the package
			// request are in place first.
			Setup();
			base.OnResume();
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles(new List<string>() { "Reference Download", "Download" });
		}

		/// <summary>
		/// Wraps a drawer in a row whose tap forces a refetch and reloads at once. The reload shows
		/// whatever State the model reports by then, for example Downloading.
		/// </summary>
		private IListItem RetriableListItem(IDrawerModel dm)
		{
			var drawerModelListItem = Drawer(dm);
			drawerModelListItem.SetSelectionAction(() => 
			{
				MathrefDownloadModel.GetAvailablePackages(true);
				Reload();
			});
			return drawerModelListItem;
		}

		/// <summary>
		/// Opened from ReportInappropriateItem; it shows the report text as a text screen titled
		/// "Report reference".
		/// </summary>
		public IScreenContext InappropriateMathrefContext()
		{
			return FromContent(InappropriateMathrefText, new [] { "Report reference" });
		}
		public const String InappropriateMathrefText = "To report inappropriate content (including copyright violations), please send email to reports@contact.example, describing what package has a problem, and what is wrong with it.\n\nMath errors would typically better be reported to the package author, but if that doesn't work, you could report those this way as well.";

		public IListItem ContributeItem()
		{
			var item = Text("Contribute");
			item.SetAccessoryType(AccessoryType.InfoButton);
			var provider = AppType.Current.GetCalculatorResourceProvider();
			// Push takes a factory, so the HTML screen is built from the calculator resource
			// provider only when the row is tapped.
			item.SetSelectionAction(Push(() => FromResourceFile("Html.ContributeMathref.html", provider, new string[] { "Contribute" })));
			return item;
		}

		public IListItem ReportInappropriateItem()
		{
			var item = Text("Report inappropriate content");
			item.SetSelectionAction(Push<IScreenContext>(() => InappropriateMathrefContext()));
			return item;
		}

		public IListItem DownloadedStateItem()
		{
			IListItem item = null;
			var elapsed = DateTime.Now.Subtract(MathrefDownloadModel.LastUpdateDateTime);
			// Within 10 seconds of the last update this returns null, so no status row shows right
			// after a fetch. After 45 seconds, for example, an "updated … ago" row with a recheck
			// tap appears.
			if (elapsed.TotalSeconds > 10)
			{
				var path = "updated " + elapsed.ToHumanFriendlyString() + " ago";
				var tap = Current.TapVerb();
				var hint = $"{tap} to recheck";
				var draw = new TextWithHint(path, hint);
				item = RetriableListItem(draw);
			}
			return item;
		}

		public IListItem DownloadingStateItem()
		{
			return Text("Getting available packages");
		}

		public IListItem UntriedStateItem()
		{
			var tap = Current.TapVerb(true);
			var text = $"{tap} to get available packages";
			var draw = DrawerModels.SettingsText(text);
			return RetriableListItem(draw);
		}

		public IListItem NoInternetItem()
		{
			var path = $"{Current.TapVerb(true)} to retry";
			var hint = "Internet was unavailable";
			var draw = new TextWithHint(path, hint);
			return RetriableListItem(draw);
		}

		public IListItem FailedItem()
		{
			var tap = Current.TapVerb(true);
			var hint = "Failed to get available packages";
			var path = $"{tap} to retry";
			// The failure message is the main text here and the retry prompt is the hint.
			var draw = new TextWithHint(hint, path);
			return RetriableListItem(draw);
		}

		public IListItem RedownloadFailedItem()
		{
			var tap = Current.TapVerb(true);
			var hint = "Recheck failed";
			var path = $"{tap} to retry";
			var draw = new TextWithHint(hint, path);
			return RetriableListItem(draw);
		}

		public IListItem StateItem()
		{
			switch (MathrefDownloadModel.State)
			{
				case MathrefDownloadState.Downloading: return DownloadingStateItem();
				case MathrefDownloadState.Downloaded: return DownloadedStateItem();
				case MathrefDownloadState.Untried: return UntriedStateItem();
				case MathrefDownloadState.NoInternet: return NoInternetItem();
				case MathrefDownloadState.Failed: return FailedItem();
				// Both RetryFailed and RedownloadFailed show the same "Recheck failed" row.
				case MathrefDownloadState.RetryFailed:
				case MathrefDownloadState.RedownloadFailed: return RedownloadFailedItem();
			}
			// Any state not listed gives null, which GetRowsForModel drops.
			return null;
		}

		public IEnumerable<IListItem> GetRowsForModelIncludingNulls()
		{
			yield return StateItem();
			var availablePackages = ReferenceModel.MetasAvailableForDownload;
			// If MetasAvailableForDownload is null, no download rows appear, but the contribute
			// and report rows still do.
			if (availablePackages != null)
			{
				foreach (var reference in availablePackages.MathRefs)
				{
					yield return Download(reference);
				}
			}
			yield return ContributeItem();
			yield return ReportInappropriateItem();
		}
		public override IEnumerable<IListItem> GetRowsForModel()
		{
			// Removes the null status rows that StateItem and DownloadedStateItem can yield.
			return GetRowsForModelIncludingNulls().Where(item => item != null);
		}
	}
}
