using System.IO;

using Android.Content;
using Android.Runtime;

namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// The app's Java class zenmerio/calculator/droid/DatabaseHelper, which DatabaseHelperWrapper reaches
	/// through JNIEnv: it copies the reference database bundled in the APK's assets over the app's
	/// databases/reference.db.
	/// </summary>
	[Register ("zenmerio/calculator/droid/DatabaseHelper")]
	public class DatabaseHelper : Java.Lang.Object
	{
		public const string DatabaseName = "reference.db";

		public DatabaseHelper (Context context)
		{
			Context = context;
		}

		Context Context { get; set; }

		/// <summary>
		/// Replaces any earlier copy; a missing asset throws, leaving the old database in place.
		/// </summary>
		[Register ("copyDataBase", "()V", "")]
		public void CopyDataBase ()
		{
			var target = Context.GetDatabasePath (DatabaseName);
			var partial = target.Path + ".part";
			using (var input = Context.Assets.Open (DatabaseName))
			using (var output = File.Create (partial)) {
				input.CopyTo (output);
			}
			File.Move (partial, target.Path, true);
		}
	}
}
