/*
 * Calls the Java DatabaseHelper's copyDataBase through raw JNI. It checks that the bundled
 * reference.db asset is copied byte for byte to the app's database path, and that without the
 * asset the call throws and an existing database file stays as it was.
 */
using System.IO;
using Android.Runtime;
using Xunit;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Tests.Droid {
	[Collection("Android")]
	public class DatabaseHelperTests {
		/// <summary>The JNI calls DatabaseHelperWrapper.CallCopyDatabase makes.</summary>
		static void CallCopyDatabase(Android.Content.Context context) {
			var javaClass = JNIEnv.FindClass("zenmerio/calculator/droid/DatabaseHelper");
			var javaConst = JNIEnv.GetMethodID(javaClass, "<init>", "(Landroid/content/Context;)V");
			var javaMethod = JNIEnv.GetMethodID(javaClass, "copyDataBase", "()V");
			// The constructor takes the Context, so the helper object has to exist before
			// copyDataBase can be called on it.
			var db = JNIEnv.NewObject(javaClass, javaConst, new JValue(context));
			JNIEnv.CallVoidMethod(db, javaMethod);
		}

		[Fact]
		public void CopyDataBaseCopiesTheBundledReferenceDatabase() {
			var assets = Directory.CreateTempSubdirectory().FullName;
			// Three known bytes make the copy checkable without a real SQLite file.
			File.WriteAllBytes(Path.Combine(assets, "reference.db"), new byte[] { 1, 2, 3 });
			using (var host = new DroidHost(assets)) {
				CallCopyDatabase(host.Context);
				var copied = host.Context.GetDatabasePath("reference.db").Path;
				Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(copied));
			}
		}

		[Fact]
		public void CopyDataBaseWithoutTheAssetKeepsTheOldDatabase() {
			using (var host = new DroidHost(Directory.CreateTempSubdirectory().FullName)) {
				var target = host.Context.GetDatabasePath("reference.db").Path;
				File.WriteAllBytes(target, new byte[] { 9 });
				// The assets folder is empty, so the call is expected to fail with
				// FileNotFoundException and the single byte written above must survive.
				Assert.Throws<FileNotFoundException>(() => CallCopyDatabase(host.Context));
				Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(target));
			}
		}
	}
}
