using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Util;
using Xunit;

namespace Zenmerio.Tests.Droid {
	/// <summary>The Android tests share the stand-in's one main looper, so they run one at a time.</summary>
	[CollectionDefinition("Android")]
	public class AndroidCollection { }

	/// <summary>A phone (1080x1920 at 420 dpi) running a package whose data lives in a fresh folder.</summary>
	public sealed class DroidHost : IDisposable {
		public DroidHost(string assetsPath = null) {
			Android.OS.Looper.PrepareMainLooper();
			DataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-droid-" + Guid.NewGuid().ToString("N"));
			Context = new ContextImpl("com.zenmerio.freegraphingcalculator", "1.0", DisplayMetrics.ForScreen(1080, 1920, 420), assetsPath, DataRoot);
			Instrumentation = new Instrumentation(Context);
		}

		public string DataRoot { get; }
		public ContextImpl Context { get; }
		public Instrumentation Instrumentation { get; }

		public Activity LaunchActivity() {
			var activity = Instrumentation.NewActivity(() => new Activity());
			Instrumentation.Launch(activity);
			return activity;
		}

		public void Dispose() {
			if (Directory.Exists(DataRoot))
				Directory.Delete(DataRoot, true);
		}
	}
}
