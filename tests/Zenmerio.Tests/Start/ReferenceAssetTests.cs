using System.IO;
using Android.Runtime;
using SQLitePCL;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Tests.Droid;

namespace Zenmerio.Tests.Start {
	/// <summary>
	/// The reference.db the system installs in the package's assets is what the free calculator's start
	/// copies (003 DatabaseHelper) and what the app's reference queries open, as
	/// "../databases/reference.db" from its files folder.
	/// </summary>
	[Collection("Android")]
	public class ReferenceAssetTests {
		[Fact]
		public void TheCopiedReferenceDatabaseHoldsTheAppsReferenceTables() {
			var assets = AndroidSystem.ReferenceAsset.Ensure(Directory.CreateTempSubdirectory().FullName);
			using (var host = new DroidHost(assets)) {
				Assert.NotNull(AndroidSystem.Device.AppAssembly); // the package is installed: its classes are found
				var javaClass = JNIEnv.FindClass("zenmerio/calculator/droid/DatabaseHelper");
				var db = JNIEnv.NewObject(javaClass, JNIEnv.GetMethodID(javaClass, "<init>", "(Landroid/content/Context;)V"), new JValue(host.Context));
				JNIEnv.CallVoidMethod(db, JNIEnv.GetMethodID(javaClass, "copyDataBase", "()V"));

				using (var connection = new SQLiteConnection(Path.Combine(host.Context.FilesDir.Path, "../databases/reference.db"))) {
					// A missing table would throw here: the pages and subjects load, and there are none.
					var pages = SQLiteTables.GetPageTable();
					pages.LoadExisting(connection, "WHERE PageCategoryID=1");
					SQLiteTables.GetSubjectTable().LoadExisting(connection, "WHERE ParentID is NULL");
					Assert.Empty(pages.Entries);
				}
			}
		}
	}
}
