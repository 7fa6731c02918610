// Stand-in for the Java runtime classes that Xamarin.Android binds (Java.Lang, Java.IO, Java.Net):
// java.lang.Object with its handle, CharSequence, java.io.File on the real file system and
// java.net.URL/URLConnection on HttpClient. Only the members 003 and 008 call.
using System;
using System.IO;
using System.Net.Http;

namespace Java.Lang
{
	/// <summary>Stands in for java.lang.Object as bound by Xamarin: a disposable peer with a handle.</summary>
	public class Object : IDisposable, Android.Runtime.IJavaObject
	{
		static long _NextHandle = 1;

		public Object ()
		{
			Handle = new IntPtr (System.Threading.Interlocked.Increment (ref _NextHandle));
		}

		public Object (IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; private set; }

		public bool IsDisposed { get; private set; }

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			IsDisposed = true;
		}
	}

	/// <summary>Stands in for java.lang.CharSequence.</summary>
	public interface ICharSequence
	{
		int Length ();
		char CharAt (int index);
		string ToString ();
	}

	/// <summary>Stands in for java.lang.String as a CharSequence.</summary>
	public sealed class String : Object, ICharSequence
	{
		readonly string _Value;
		public String (string value) { _Value = value ?? string.Empty; }
		public int Length () => _Value.Length;
		public char CharAt (int index) => _Value [index];
		public override string ToString () => _Value;
	}
}

namespace Java.IO
{
	/// <summary>Stands in for java.io.File: a path on the real file system.</summary>
	public class File : Java.Lang.Object
	{
		public File (string path) { Path = path; }

		public File (string parent, string child) { Path = System.IO.Path.Combine (parent, child); }

		public File (File parent, string child) : this (parent.Path, child) { }

		public string Path { get; }

		public string AbsolutePath => System.IO.Path.GetFullPath (Path);

		public string Name => System.IO.Path.GetFileName (Path);

		public bool Exists () => System.IO.File.Exists (Path) || Directory.Exists (Path);

		public bool IsDirectory => Directory.Exists (Path);

		public bool Mkdirs ()
		{
			if (Directory.Exists (Path))
				return false;
			Directory.CreateDirectory (Path);
			return true;
		}

		/// <summary>Answers false (as Java does) instead of throwing when the move cannot be made.</summary>
		public bool RenameTo (File dest)
		{
			try {
				if (Directory.Exists (Path))
					Directory.Move (Path, dest.Path);
				else
					System.IO.File.Move (Path, dest.Path);
				return true;
			} catch (IOException) {
				return false;
			} catch (UnauthorizedAccessException) {
				return false;
			}
		}

		public bool Delete ()
		{
			if (System.IO.File.Exists (Path)) {
				System.IO.File.Delete (Path);
				return true;
			}
			return false;
		}

		public override string ToString () => Path;
	}
}

namespace Java.Net
{
	/// <summary>
	/// Stands in for java.net.URL. As a phone's network settings would, ANDROID_HOSTS maps host names
	/// to addresses on this machine ("reference-store.example=127.0.0.1:8470 www.ecb.europa.eu=127.0.0.1:8471",
	/// pairs split by spaces, commas or semicolons): a URL on a mapped host is read over plain HTTP from
	/// that loopback address, with the same path.
	/// </summary>
	public class URL : Java.Lang.Object
	{
		public URL (string spec)
		{
			Uri = Mapped (new Uri (spec));
		}

		static Uri Mapped (Uri uri)
		{
			var hosts = Environment.GetEnvironmentVariable ("ANDROID_HOSTS") ?? "";
			foreach (var pair in hosts.Split (new [] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)) {
				var parts = pair.Split ('=');
				if (parts.Length != 2 || !string.Equals (parts [0], uri.Host, StringComparison.OrdinalIgnoreCase))
					continue;
				var local = new Uri ("http://" + parts [1]);
				if (!local.IsLoopback)
					throw new ArgumentException ("ANDROID_HOSTS maps " + parts [0] + " to " + parts [1] + ", which is not on this machine");
				return new UriBuilder (uri) { Scheme = "http", Host = local.Host, Port = local.Port }.Uri;
			}
			return uri;
		}

		public Uri Uri { get; }

		public URLConnection OpenConnection () => new URLConnection (this);
	}

	/// <summary>Stands in for java.net.URLConnection, reading the resource with HttpClient on Connect.</summary>
	public class URLConnection : Java.Lang.Object
	{
		internal URLConnection (URL url) { Url = url; }

		public URL Url { get; }
		public bool AllowUserInteraction { get; set; }
		public int ConnectTimeout { get; set; }
		public int ReadTimeout { get; set; }
		public bool DoInput { get; set; } = true;
		public bool DoOutput { get; set; }

		Stream _InputStream;

		public void Connect ()
		{
			if (_InputStream != null)
				return;
			if (Url.Uri.IsFile) {
				_InputStream = System.IO.File.OpenRead (Url.Uri.LocalPath);
				return;
			}
			var client = new HttpClient ();
			if (ConnectTimeout + ReadTimeout > 0)
				client.Timeout = TimeSpan.FromMilliseconds (ConnectTimeout + ReadTimeout);
			var response = client.GetAsync (Url.Uri).GetAwaiter ().GetResult ();
			response.EnsureSuccessStatusCode ();
			_InputStream = response.Content.ReadAsStreamAsync ().GetAwaiter ().GetResult ();
		}

		public Stream InputStream {
			get {
				Connect ();
				return _InputStream;
			}
		}
	}
}
