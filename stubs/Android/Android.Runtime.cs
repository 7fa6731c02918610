// Stand-in for Android.Runtime (Xamarin.Android's bridge to Java): handle ownership, the Register
// attribute, JNIEnv calls (served by managed classes marked [Register("java/class/Name")], so the
// app's own Java classes have a managed home), and the unhandled-exception hook.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	/// <summary>Names the Java class (or member) a managed type stands for; JNIEnv.FindClass finds classes by it.</summary>
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
	}

	/// <summary>A JNI argument: the stand-in carries the managed value itself.</summary>
	public struct JValue
	{
		public JValue (IJavaObject value) { Value = value; }
		public JValue (int value) { Value = value; }
		public JValue (long value) { Value = value; }
		public JValue (bool value) { Value = value; }
		public JValue (float value) { Value = value; }
		public JValue (double value) { Value = value; }
		public object Value { get; }
	}

	/// <summary>
	/// JNI calls. Classes are the managed types marked [Register] with the Java class name; methods are
	/// found by their Register name or, failing that, by name ignoring case.
	/// </summary>
	public static class JNIEnv
	{
		sealed class MethodRef
		{
			public Type Type;
			public string Name;
			public int ArgumentCount;
		}

		static readonly Dictionary<IntPtr, object> _Handles = new Dictionary<IntPtr, object> ();
		static long _Next = 0x10000;

		static IntPtr Add (object o)
		{
			lock (_Handles) {
				var handle = o is IJavaObject j && j.Handle != IntPtr.Zero && !_Handles.ContainsKey (j.Handle)
					? j.Handle : new IntPtr (++_Next);
				_Handles [handle] = o;
				return handle;
			}
		}

		static T Get<T> (IntPtr handle) where T : class
		{
			lock (_Handles) {
				if (_Handles.TryGetValue (handle, out var o) && o is T t)
					return t;
			}
			throw new ArgumentException ("Invalid JNI handle " + handle);
		}

		public static IntPtr FindClass (string classname)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type [] types;
				try {
					types = assembly.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types.Where (t => t != null).ToArray ();
				}
				foreach (var type in types) {
					var register = type.GetCustomAttribute<RegisterAttribute> (false);
					if (register != null && register.Name == classname)
						return Add (type);
				}
			}
			throw new Java.Lang.NoClassDefFoundError (classname);
		}

		/// <summary>The argument count comes from the JNI signature, e.g. "(Landroid/content/Context;)V" has one.</summary>
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			var type = Get<Type> (kls);
			return Add (new MethodRef { Type = type, Name = name, ArgumentCount = CountArguments (signature) });
		}

		static int CountArguments (string signature)
		{
			int count = 0;
			int i = signature.IndexOf ('(') + 1;
			while (i < signature.Length && signature [i] != ')') {
				while (signature [i] == '[')
					i++;
				if (signature [i] == 'L')
					i = signature.IndexOf (';', i);
				i++;
				count++;
			}
			return count;
		}

		public static IntPtr NewObject (IntPtr jclass, IntPtr jmethod, params JValue [] parms)
		{
			var method = Get<MethodRef> (jmethod);
			var args = parms.Select (p => p.Value).ToArray ();
			var ctor = method.Type.GetConstructors ().First (c => c.GetParameters ().Length == method.ArgumentCount);
			var instance = ctor.Invoke (args);
			return Add (instance);
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue [] parms)
		{
			var target = Get<object> (jobject);
			var method = Get<MethodRef> (jmethod);
			var args = parms.Select (p => p.Value).ToArray ();
			var candidates = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where (m => m.GetParameters ().Length == method.ArgumentCount).ToList ();
			var found = candidates.FirstOrDefault (m => m.GetCustomAttribute<RegisterAttribute> ()?.Name == method.Name)
				?? candidates.FirstOrDefault (m => string.Equals (m.Name, method.Name, StringComparison.OrdinalIgnoreCase));
			if (found == null)
				throw new Java.Lang.NoSuchMethodError (method.Name);
			try {
				found.Invoke (target, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}

	public class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs (Exception exception) { Exception = exception; }
		public Exception Exception { get; }
		public bool Handled { get; set; }
	}

	public static class AndroidEnvironment
	{
		/// <summary>
		/// The process environment the runtime sets for an app: HOME is the app's files folder, and
		/// the Personal folder (Environment.SpecialFolder.Personal, where apps keep their data) is
		/// that folder too.
		/// </summary>
		public static void SetProcessHome (Android.Content.Context context)
		{
			var files = context.FilesDir.Path;
			var config = System.IO.Path.Combine (context.DataDir.Path, "config");
			System.IO.Directory.CreateDirectory (config);
			System.IO.File.WriteAllText (System.IO.Path.Combine (config, "user-dirs.dirs"), "XDG_DOCUMENTS_DIR=\"" + files + "\"\n");
			Environment.SetEnvironmentVariable ("HOME", files);
			Environment.SetEnvironmentVariable ("XDG_CONFIG_HOME", config);
		}

		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		/// <summary>What the runtime does with an exception nothing caught: offers it to the raisers; answers whether one handled it.</summary>
		public static bool RaiseThrowable (Exception exception)
		{
			var args = new RaiseThrowableEventArgs (exception);
			UnhandledExceptionRaiser?.Invoke (null, args);
			return args.Handled;
		}
	}
}

namespace Java.Lang
{
	public class NoClassDefFoundError : Exception
	{
		public NoClassDefFoundError (string name) : base (name) { }
	}

	public class NoSuchMethodError : Exception
	{
		public NoSuchMethodError (string name) : base (name) { }
	}
}
