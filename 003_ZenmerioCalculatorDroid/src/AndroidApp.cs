using System.Collections.Generic;

using Android.Content;

using Zenmerio.Common;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Tabs;
using Zenmerio.DataLayer.UserData;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid {
	public abstract class AndroidApp : PlatformApp
	{
		public AndroidApp ()
		{
		}

		/// <summary>
		/// Reads the installed package's versionName. The 0 flag requests no extra package data.
		/// </summary>
		public static string VersionName(Context activity){
			var packageManager = activity.PackageManager;
			var name = activity.PackageName;
			var packageInfo = packageManager.GetPackageInfo(name, 0);
			var versionName = packageInfo.VersionName;
			return versionName;
		}

		/// <summary>
		/// By default an app shows no ad (AndroidAdAndContentLayout asks for one).
		/// </summary>
		public virtual IAdViewHolder NewAdViewHolder ()
		{
			return new NoAdViewHolder ();
		}

		public virtual void AnyThreadDroidStartup(AppType app, IWindowContext mc, Context droidContext){
			var versionName = VersionName (droidContext);
			AppType.Current.SetVersionName (versionName);;
		}

		/// <summary>
		/// Sealed so subclasses extend startup through the Droid hooks, which receive an Android
		/// Context. The base step always runs first.
		/// </summary>
		public sealed override void AnyThreadStartup (AppType app, IWindowContext mc, object platformContext)
		{
			base.AnyThreadStartup (app, mc, platformContext);
			// This is null when the platform context is not a Context, and VersionName would then
			// throw.
			var droidContext = platformContext as Context;
			AnyThreadDroidStartup (app, mc, droidContext);
		}

		public virtual void MainThreadDroidStartup(AppType app, IWindowContext mc, Context droidContext){
		}

		public sealed override void MainThreadStartup (AppType app, IWindowContext mc, object platformContext)
		{
			base.MainThreadStartup (app, mc, platformContext);
			var droidContext = platformContext as Context;
			MainThreadDroidStartup (app, mc, droidContext);
		}
		#region PlatformApp

		/// <summary>
		/// The name of the app type that started, so each app of the family shows its own.
		/// </summary>
		public override string GetCapitalizedAppName ()
		{
			return AppType.Current.GetCapitalizedAppName ();
		}

		/// <summary>
		/// The tab's icon among the embedded resources, e.g. "TabBarIcons.graph.png".
		/// </summary>
		public override string GetBitmapPath (Tab tab)
		{
			return tab.BitmapPath;
		}

		/// <summary>
		/// Asks the billing service (stubs/Billing) about every product the app offers: each
		/// purchase model takes the answer as its state, and a bought product is delivered.
		/// </summary>
		public override void AttemptToContactAppStore ()
		{
			foreach (var model in PurchaseModels.AllPurchaseModels.Values) {
				var bought = Billing.AppStore.IsBought (model.GetProductId ());
				model.SetPurchaseState (bought ? CommonPurchaseState.Purchased : CommonPurchaseState.NotPurchased);
				if (bought)
					model.DeliverPurchase ();
			}
		}

		/// <summary>
		/// A context's file is named after it ("calculator.graphcalc") in the user-facing folder.
		/// </summary>
		public override IStore CreateFileStore (string contextName, bool needToLoad)
		{
			var os = WJOperatingSystem.Current;
			var fileName = contextName + "." + Filenames.CalculatorFileExtension;
			return Stores.FileFromPathComponents (os.FileSystem, os.GetUserFacingDirectory (), fileName, needToLoad);
		}

		/// <summary>
		/// Android shows one window, which autosaves to its own file ("default.graphcalc", which the
		/// load screen leaves out), beside the operating system's global store; like that store, it
		/// is read as it is made, so the window's tables are there before its screens load them.
		/// </summary>
		public override IStore CreateAutosaveStore (int windowIndex)
		{
			var os = WJOperatingSystem.Current;
			var path = os.FileSystem.Path.Combine (os.GetUserFacingDirectory (), Filenames.SingleWindowSystemDefaultGraphcalcFilenameWithExtension);
			return Stores.PreloadedFile (os.FileSystem, path, FileAdditions.ReadAllText (path, ""));
		}

		/// <summary>
		/// Android adds no tabs of its own.
		/// </summary>
		public override IEnumerable<Tab> GetAdditionalTabs ()
		{
			return new List<Tab> ();
		}

		/// <summary>
		/// Only calculators have a pro upgrade.
		/// </summary>
		public override bool CouldProUpgrade ()
		{
			return false;
		}

		public override ResourceProvider ResourceProvider {
			get { return AppType.ResourceProvider; }
		}

		/// <summary>
		/// Only calculators have post-startup tasks.
		/// </summary>
		public override void LaunchPostStartupTasks (IWindowContext context)
		{
		}

		/// <summary>
		/// The Application hooks unhandled exceptions when it is made (posting AppCrashed) and
		/// MainTabActivity shows the report, so nothing is left to set up here.
		/// </summary>
		public override void SetupCrashReporting ()
		{
		}

		/// <summary>
		/// Screens show their title bar (a screen without one, such as the triangle solver's on
		/// Android, answers no title bar info), and no bottom bar.
		/// </summary>
		public override ScreenElementMetadata GetDefaultScreenElementMetadata ()
		{
			return new ScreenElementMetadata (BarModelFactories.Title);
		}

		#endregion
	}	
}
