// Stand-in for Android.Content (Context, shared preferences, clipboard, Intent; StartActivity records the intent), Android.Content.PM (the
// package's version), Android.Content.Res (Resources with DisplayMetrics and a resource table by id,
// Configuration), Android.Preferences and Android.Util. A Context's files live under
// ContextImpl.DataRoot/data/data/<package>; its files folder is the process's personal folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
	}

	/// <summary>Stands in for android.content.Context: every member delegates to the base context it wraps.</summary>
	public abstract class Context : Java.Lang.Object
	{
		public const string ClipboardService = "clipboard";
		public const string InputMethodService = "input_method";
		public const string WindowService = "window";

		protected Context () { }

		protected Context (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }

		public abstract string PackageName { get; }
		public abstract PackageManager PackageManager { get; }
		public abstract Resources Resources { get; }
		public abstract Java.IO.File FilesDir { get; }
		public abstract Java.IO.File DataDir { get; }
		public abstract AssetManager Assets { get; }
		public abstract Context ApplicationContext { get; }
		public virtual Android.OS.Looper MainLooper => Android.OS.Looper.MainLooper;
		public abstract Java.Lang.Object GetSystemService (string name);
		public abstract ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode);

		/// <summary>The intents apps asked the system to start, in order (the system's apps, e.g. mail, are not run).</summary>
		public static List<Intent> StartedActivities { get; } = new List<Intent> ();

		/// <summary>
		/// Only adds the intent to the static StartedActivities list, which every context shares.
		/// Unlike Android, no activity is resolved or launched, so an intent that no app handles
		/// raises no ActivityNotFoundException.
		/// </summary>
		public virtual void StartActivity (Intent intent) => StartedActivities.Add (intent);

		public virtual Java.IO.File GetDatabasePath (string name)
		{
			var folder = Path.Combine (DataDir.Path, "databases");
			Directory.CreateDirectory (folder);
			return new Java.IO.File (folder, name);
		}
	}

	/// <summary>Stands in for android.content.Intent: an action, a MIME type and string extras.</summary>
	public class Intent : Java.Lang.Object
	{
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";

		public Intent (string action) { Action = action; }

		public string Action { get; set; }
		public string Type { get; private set; }
		public Dictionary<string, object> Extras { get; } = new Dictionary<string, object> ();

		public Intent SetType (string type) { Type = type; return this; }
		public Intent PutExtra (string name, string value) { Extras [name] = value; return this; }
		public Intent PutExtra (string name, string [] value) { Extras [name] = value; return this; }
		public string GetStringExtra (string name) => Extras.TryGetValue (name, out var v) ? v as string : null;
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper (Context baseContext) { BaseContext = baseContext; }

		protected ContextWrapper () { }

		protected ContextWrapper (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }

		public Context BaseContext { get; private set; }

		/// <summary>Called by the system (the stand-in's Instrumentation) before the component's OnCreate.</summary>
		protected internal virtual void AttachBaseContext (Context baseContext)
		{
			if (BaseContext != null)
				throw new InvalidOperationException ("Base context already set");
			BaseContext = baseContext;
		}

		Context Base => BaseContext ?? throw new InvalidOperationException ("No base context attached");

		public override string PackageName => Base.PackageName;
		public override PackageManager PackageManager => Base.PackageManager;
		public override Resources Resources => Base.Resources;
		public override Java.IO.File FilesDir => Base.FilesDir;
		public override Java.IO.File DataDir => Base.DataDir;
		public override AssetManager Assets => Base.Assets;
		public override Context ApplicationContext => Base.ApplicationContext;
		public override Java.Lang.Object GetSystemService (string name) => Base.GetSystemService (name);
		public override ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode) => Base.GetSharedPreferences (name, mode);
	}

	/// <summary>
	/// The context the system makes for one installed package: its package name and version, its resources
	/// (display metrics and resource table), its data folder and its system services.
	/// </summary>
	public class ContextImpl : Context
	{
		/// <summary>The folder that plays the device's root for app data.</summary>
		public static string DataRoot { get; set; } = Path.Combine (Path.GetTempPath (), "android-standin");

		readonly string _PackageName;
		readonly Dictionary<string, Java.Lang.Object> _Services = new Dictionary<string, Java.Lang.Object> ();
		readonly Dictionary<string, SharedPreferences> _Preferences = new Dictionary<string, SharedPreferences> ();

		readonly string _DataRoot;

		/// <param name="dataRoot">The device root for this context's data; DataRoot when null.</param>
		public ContextImpl (string packageName, string versionName, DisplayMetrics metrics, string assetsPath = null, string dataRoot = null)
		{
			_PackageName = packageName;
			_DataRoot = dataRoot;
			PackageManager = new PackageManager (this, versionName);
			Resources = new Resources (metrics);
			Assets = new AssetManager (assetsPath);
			_Services [ClipboardService] = new ClipboardManager ();
			_Services [InputMethodService] = new Android.Views.InputMethods.InputMethodManager ();
			// As on Android, the process's personal folder (Environment.SpecialFolder.Personal) is the app's files folder.
			Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", FilesDir.Path);
		}

		public override string PackageName => _PackageName;
		public override PackageManager PackageManager { get; }
		public override Resources Resources { get; }
		public override AssetManager Assets { get; }
		public Context OuterContext { get; set; }
		public override Context ApplicationContext => OuterContext ?? this;

		public override Java.IO.File DataDir {
			get {
				var path = Path.Combine (_DataRoot ?? DataRoot, "data", "data", _PackageName);
				Directory.CreateDirectory (path);
				return new Java.IO.File (path);
			}
		}

		public override Java.IO.File FilesDir {
			get {
				var path = Path.Combine (DataDir.Path, "files");
				Directory.CreateDirectory (path);
				return new Java.IO.File (path);
			}
		}

		/// <summary>
		/// Only the clipboard and input-method services are registered in the constructor, so any
		/// other name gives null here, WindowService included. Android returns a WindowManager for
		/// "window".
		/// </summary>
		public override Java.Lang.Object GetSystemService (string name) => _Services.TryGetValue (name, out var s) ? s : null;

		public override ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			lock (_Preferences) {
				if (!_Preferences.TryGetValue (name, out var prefs)) {
					var folder = Path.Combine (DataDir.Path, "shared_prefs");
					// Unlike Android, which keeps each preferences file as XML at
					// shared_prefs/<name>.xml, this stub keeps tab-separated lines in <name>.txt.
					// Instances are cached per name, so two calls with one name share the same
					// values.
					prefs = new SharedPreferences (Path.Combine (folder, name + ".txt"));
					_Preferences [name] = prefs;
				}
				return prefs;
			}
		}
	}

	/// <summary>Stands in for the APK's assets: files under a folder the system was given (none by default).</summary>
	public class AssetManager : Java.Lang.Object
	{
		readonly string _Root;
		public AssetManager (string root) { _Root = root; }

		public Stream Open (string fileName)
		{
			if (_Root == null)
				throw new FileNotFoundException (fileName);
			return File.OpenRead (Path.Combine (_Root, fileName));
		}
	}

	public interface ISharedPreferences
	{
		int GetInt (string key, int defValue);
		string GetString (string key, string defValue);
		bool GetBoolean (string key, bool defValue);
		bool Contains (string key);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutInt (string key, int value);
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor Remove (string key);
		void Apply ();
		bool Commit ();
	}

	/// <summary>Preferences kept in memory and written to a file of "key\ttype\tvalue" lines on Apply/Commit.</summary>
	sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		readonly string _Path;
		readonly Dictionary<string, object> _Values = new Dictionary<string, object> ();

		public SharedPreferences (string path)
		{
			_Path = path;
			if (File.Exists (path)) {
				foreach (var line in File.ReadAllLines (path)) {
					var parts = line.Split ('\t');
					if (parts.Length != 3)
						continue;
					object value = parts [1] switch {
						"int" => int.Parse (parts [2], CultureInfo.InvariantCulture),
						"bool" => bool.Parse (parts [2]),
						_ => Uri.UnescapeDataString (parts [2]),
					};
					_Values [parts [0]] = value;
				}
			}
		}

		public int GetInt (string key, int defValue) => _Values.TryGetValue (key, out var v) ? (int)v : defValue;
		public string GetString (string key, string defValue) => _Values.TryGetValue (key, out var v) ? (string)v : defValue;
		public bool GetBoolean (string key, bool defValue) => _Values.TryGetValue (key, out var v) ? (bool)v : defValue;
		public bool Contains (string key) => _Values.ContainsKey (key);
		public ISharedPreferencesEditor Edit () => new Editor (this);

		void Save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (_Path));
			File.WriteAllLines (_Path, _Values.Select (kv => kv.Key + "\t" + (kv.Value switch {
				int i => "int\t" + i.ToString (CultureInfo.InvariantCulture),
				bool b => "bool\t" + b,
				_ => "string\t" + Uri.EscapeDataString ((string)kv.Value),
			})));
		}

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences _Owner;
			readonly Dictionary<string, object> _Changes = new Dictionary<string, object> ();
			readonly HashSet<string> _Removals = new HashSet<string> ();

			public Editor (SharedPreferences owner) { _Owner = owner; }

			public ISharedPreferencesEditor PutInt (string key, int value) { _Changes [key] = value; return this; }
			public ISharedPreferencesEditor PutString (string key, string value) { _Changes [key] = value; return this; }
			public ISharedPreferencesEditor PutBoolean (string key, bool value) { _Changes [key] = value; return this; }
			public ISharedPreferencesEditor Remove (string key) { _Removals.Add (key); return this; }

			/// <summary>
			/// Android's apply updates memory at once and writes to disk in the background. Here it
			/// is the same synchronous write as Commit. Commit reports true every time, where
			/// Android's commit returns false when the write fails; here a failed write throws
			/// instead.
			/// </summary>
			public void Apply () => Commit ();

			public bool Commit ()
			{
				lock (_Owner._Values) {
					foreach (var key in _Removals)
						_Owner._Values.Remove (key);
					foreach (var kv in _Changes)
						_Owner._Values [kv.Key] = kv.Value;
					_Owner.Save ();
				}
				return true;
			}
		}
	}

	public interface IDialogInterface
	{
		void Dismiss ();
	}

	public interface IDialogInterfaceOnClickListener
	{
		void OnClick (IDialogInterface dialog, int which);
	}

	public class ClipData : Java.Lang.Object
	{
		readonly List<Item> _Items = new List<Item> ();

		public ClipData (string label, Item item)
		{
			Label = label;
			_Items.Add (item);
		}

		public string Label { get; }
		public int ItemCount => _Items.Count;
		public Item GetItemAt (int index) => _Items [index];

		public static ClipData NewPlainText (string label, string text) => new ClipData (label, new Item (text));

		public class Item : Java.Lang.Object
		{
			public Item (string text) { Text = text; }
			public string Text { get; }
			public string CoerceToText (Context context) => Text ?? string.Empty;
		}
	}

	/// <summary>The system clipboard: one clip, kept in memory.</summary>
	public class ClipboardManager : Java.Lang.Object
	{
		public ClipData PrimaryClip { get; set; }
		public bool HasPrimaryClip => PrimaryClip != null;
	}
}

namespace Android.Content.PM
{
	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		readonly Context _Context;
		readonly string _VersionName;

		public PackageManager (Context context, string versionName)
		{
			_Context = context;
			_VersionName = versionName;
		}

		/// <summary>Only the package itself is installed here; any other name is not found.</summary>
		public PackageInfo GetPackageInfo (string packageName, int flags)
		{
			// The flags argument is ignored. Android answers for any installed package, but here
			// only the context's own package name is found, and every other name throws
			// NameNotFoundException.
			if (packageName != _Context.PackageName)
				throw new NameNotFoundException (packageName);
			return new PackageInfo { PackageName = packageName, VersionName = _VersionName };
		}

		public class NameNotFoundException : Exception
		{
			public NameNotFoundException (string name) : base (name) { }
		}
	}
}

namespace Android.Content.Res
{
	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2,
	}

	public class Configuration : Java.Lang.Object
	{
		public Orientation Orientation { get; set; }
		public int ScreenWidthDp { get; set; }
		public int ScreenHeightDp { get; set; }
	}

	/// <summary>
	/// Resources: the display metrics and a resource table by id. The table is what the APK's compiled
	/// res/ folder holds; the system (or a test) fills it with PutString/PutDrawable.
	/// </summary>
	public class Resources : Java.Lang.Object
	{
		readonly Dictionary<int, string> _Strings = new Dictionary<int, string> ();
		readonly Dictionary<int, Func<Android.Graphics.Drawables.Drawable>> _Drawables = new Dictionary<int, Func<Android.Graphics.Drawables.Drawable>> ();

		public Resources (DisplayMetrics metrics)
		{
			DisplayMetrics = metrics;
			Configuration = new Configuration {
				Orientation = metrics.HeightPixels >= metrics.WidthPixels ? Orientation.Portrait : Orientation.Landscape,
				ScreenWidthDp = (int)(metrics.WidthPixels / metrics.Density),
				ScreenHeightDp = (int)(metrics.HeightPixels / metrics.Density),
			};
		}

		public DisplayMetrics DisplayMetrics { get; }
		public Configuration Configuration { get; }

		public void PutString (int id, string value) => _Strings [id] = value;
		public void PutDrawable (int id, Func<Android.Graphics.Drawables.Drawable> create) => _Drawables [id] = create;

		public string GetString (int id)
		{
			if (_Strings.TryGetValue (id, out var s))
				return s;
			throw new NotFoundException ("String resource ID #0x" + id.ToString ("x"));
		}

		public Android.Graphics.Drawables.Drawable GetDrawable (int id)
		{
			if (_Drawables.TryGetValue (id, out var create))
				return create ();
			throw new NotFoundException ("Drawable resource ID #0x" + id.ToString ("x"));
		}

		public bool HasDrawable (int id) => _Drawables.ContainsKey (id);

		public class NotFoundException : Exception
		{
			public NotFoundException (string message) : base (message) { }
		}
	}
}

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static Android.Content.ISharedPreferences GetDefaultSharedPreferences (Android.Content.Context context)
			=> context.GetSharedPreferences (context.PackageName + "_preferences", Android.Content.FileCreationMode.Private);
	}
}

namespace Android.Util
{
	public interface IAttributeSet { }

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
		Pt = 3,
		In = 4,
		Mm = 5,
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		/// <summary>
		/// Android's DisplayMetrics starts with every field at zero. This stub starts at density 1
		/// and 160 dpi, so metrics made without ForScreen convert dp one to one while their pixel
		/// sizes stay zero.
		/// </summary>
		public float Density { get; set; } = 1f;
		public float ScaledDensity { get; set; } = 1f;
		public int DensityDpi { get; set; } = 160;
		public float Xdpi { get; set; } = 160f;
		public float Ydpi { get; set; } = 160f;

		/// <summary>A screen of the given pixel size and dpi, with density dpi/160 as Android computes it.</summary>
		public static DisplayMetrics ForScreen (int widthPixels, int heightPixels, int dpi)
		{
			return new DisplayMetrics {
				WidthPixels = widthPixels, HeightPixels = heightPixels, DensityDpi = dpi,
				Density = dpi / 160f, ScaledDensity = dpi / 160f, Xdpi = dpi, Ydpi = dpi,
			};
		}
	}

	public static class TypedValue
	{
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit) {
			case ComplexUnitType.Dip: return value * metrics.Density;
			case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
			case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
			case ComplexUnitType.In: return value * metrics.Xdpi;
			case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
			default: return value;
			}
		}
	}

	/// <summary>The system log: lines go to a list the host can read (and to standard error when Echo is on).</summary>
	public static class Log
	{
		public static readonly List<string> Lines = new List<string> ();
		public static bool Echo { get; set; }

		public static int Debug (string tag, string msg)
		{
			var line = "D/" + tag + ": " + msg;
			lock (Lines) {
				Lines.Add (line);
				if (Lines.Count > 1000)
					Lines.RemoveAt (0);
			}
			if (Echo)
				Console.Error.WriteLine (line);
			return line.Length;
		}
	}
}
