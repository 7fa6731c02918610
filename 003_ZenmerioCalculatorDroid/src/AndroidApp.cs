using System.IO;

using Android.Content;

using SQLitePCL;

using Zenmerio.Common;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Droid {
	public class AndroidApp : PlatformApp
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

		public virtual void AnyThreadDroidStartup(AppType app, IWindowContext mc, Context droidContext){
			var versionName = VersionName (droidContext);
			AppType.Current.SetVersionName (versionName);;
			// Database names are relative to the app's files folder, so "../databases/reference.db"
			// is the copied reference database.
			var filesPath = droidContext.FilesDir.Path;
			CalculatorSQLiteHelper.ConnectionGetter = (name) => new SQLiteConnection (Path.Combine (filesPath, name));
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
	}	
}
