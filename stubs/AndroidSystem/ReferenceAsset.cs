// Stands in for the reference.db that the APK ships in its assets, which the free calculator copies into
// its databases folder on start (003 DatabaseHelper.CopyDataBase). No such file ships with the code, so
// the system makes the plainest working one as it installs the package: a database holding the app's own
// reference tables, empty (001 SQLiteTables: Page and PageCategory, created by the app's table code).
// The Reference tab the app builds reads its embedded reference package, not these tables.
using System.IO;
using Zenmerio.Calculator.Core;

namespace AndroidSystem
{
	public static class ReferenceAsset
	{
		public const string FileName = "reference.db";

		/// <summary>Makes assets/reference.db unless it is there; answers the assets folder.</summary>
		public static string Ensure (string assetsFolder)
		{
			Directory.CreateDirectory (assetsFolder);
			var path = Path.Combine (assetsFolder, FileName);
			if (!File.Exists (path)) {
				var partial = path + ".part";
				File.Delete (partial);
				using (var connection = new SQLitePCL.SQLiteConnection (partial)) {
					SQLiteTables.GetPageTable ().Create (connection);
					SQLiteTables.GetSubjectTable ().Create (connection);
				}
				File.Move (partial, path, true);
			}
			return assetsFolder;
		}
	}
}
