// Stand-in for Android.OS: one main-thread message queue (Looper, Handler) on a virtual clock, Bundle,
// Build (a fixed device description) and Environment (folders under the host's temp directory).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	/// <summary>
	/// The message queue of one thread. The main looper belongs to the thread that called PrepareMainLooper
	/// (or first asked for it). Nothing runs by itself: the host drains the queue with RunUntilIdle, and
	/// delayed messages run in time order as the virtual clock (SystemClock.UptimeMillis) moves to them.
	/// </summary>
	public sealed class Looper
	{
		sealed class Message
		{
			public long When;
			public long Sequence;
			public Action Action;
		}

		static Looper _Main;
		static readonly object _Lock = new object ();
		readonly List<Message> _Queue = new List<Message> ();
		long _Sequence;

		Looper (Thread thread) { Thread = thread; }

		public Thread Thread { get; private set; }

		public static Looper MainLooper {
			get {
				lock (_Lock) {
					if (_Main == null)
						_Main = new Looper (Thread.CurrentThread);
					return _Main;
				}
			}
		}

		/// <summary>Makes the calling thread the main thread; messages already queued stay queued.</summary>
		public static void PrepareMainLooper ()
		{
			MainLooper.Thread = Thread.CurrentThread;
		}

		/// <summary>The looper of the calling thread: only the main thread has one here.</summary>
		public static Looper MyLooper ()
		{
			var main = MainLooper;
			return main.Thread == Thread.CurrentThread ? main : null;
		}

		public bool IsCurrentThread => Thread == Thread.CurrentThread;

		internal void Enqueue (Action action, long delayMillis)
		{
			lock (_Queue) {
				_Queue.Add (new Message { When = SystemClock.UptimeMillis () + Math.Max (0, delayMillis), Sequence = _Sequence++, Action = action });
			}
		}

		/// <summary>Takes every queued message of this action off the queue; answers whether there was one.</summary>
		internal bool Remove (Action action)
		{
			lock (_Queue) {
				return _Queue.RemoveAll (m => m.Action == action) > 0;
			}
		}

		public int PendingCount {
			get { lock (_Queue) return _Queue.Count; }
		}

		Message TakeNext (long until)
		{
			lock (_Queue) {
				Message next = null;
				foreach (var m in _Queue)
					if (m.When <= until && (next == null || m.When < next.When || (m.When == next.When && m.Sequence < next.Sequence)))
						next = m;
				if (next != null)
					_Queue.Remove (next);
				return next;
			}
		}

		/// <summary>
		/// Runs queued messages until none is due within <paramref name="maxDelayMillis"/> of the clock,
		/// moving the clock forward to each delayed message it runs. Answers how many ran.
		/// </summary>
		public int RunUntilIdle (long maxDelayMillis = 10000, int maxMessages = 100000)
		{
			int ran = 0;
			long until = SystemClock.UptimeMillis () + maxDelayMillis;
			while (ran < maxMessages) {
				var next = TakeNext (until);
				if (next == null)
					break;
				SystemClock.AdvanceTo (next.When);
				next.Action ();
				ran++;
			}
			return ran;
		}

		/// <summary>
		/// Lets <paramref name="millis"/> of real time pass on the main thread: the virtual clock keeps pace
		/// with it and the messages run as it reaches them (timers on the real clock fire meanwhile too).
		/// </summary>
		public void RunFor (long millis)
		{
			var watch = System.Diagnostics.Stopwatch.StartNew ();
			long start = SystemClock.UptimeMillis ();
			for (;;) {
				long elapsed = Math.Min (millis, watch.ElapsedMilliseconds);
				RunUntilIdle (start + elapsed - SystemClock.UptimeMillis ());
				SystemClock.AdvanceTo (start + elapsed);
				if (elapsed >= millis)
					break;
				Thread.Sleep ((int)Math.Min (10, millis - elapsed));
			}
		}
	}

	/// <summary>The virtual clock the main looper runs on.</summary>
	public static class SystemClock
	{
		static long _Now;
		public static long UptimeMillis () => Interlocked.Read (ref _Now);
		internal static void AdvanceTo (long when)
		{
			if (when > _Now)
				Interlocked.Exchange (ref _Now, when);
		}
		public static void Sleep (long ms) => AdvanceTo (UptimeMillis () + ms);
	}

	public class Handler : Java.Lang.Object
	{
		/// <summary>A handler on the calling thread's looper; a thread without one fails, as on Android.</summary>
		public Handler ()
		{
			Looper = Looper.MyLooper () ?? throw new InvalidOperationException ("Can't create handler inside thread that has not called Looper.prepare()");
		}

		public Handler (Looper looper) { Looper = looper ?? throw new ArgumentNullException (nameof (looper)); }

		public Looper Looper { get; }

		public bool Post (Action action)
		{
			Looper.Enqueue (action, 0);
			return true;
		}

		public bool PostDelayed (Action action, long delayMillis)
		{
			Looper.Enqueue (action, delayMillis);
			return true;
		}

		public void RemoveCallbacks (Action action) => Looper.Remove (action);
	}

	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> _Values = new Dictionary<string, object> ();
		public void PutString (string key, string value) => _Values [key] = value;
		public string GetString (string key) => _Values.TryGetValue (key, out var v) ? v as string : null;
		public void PutInt (string key, int value) => _Values [key] = value;
		public int GetInt (string key) => _Values.TryGetValue (key, out var v) && v is int i ? i : 0;
		public bool ContainsKey (string key) => _Values.ContainsKey (key);
	}

	public enum BuildVersionCodes
	{
		JellyBean = 16,
		JellyBeanMr1 = 17,
		JellyBeanMr2 = 18,
		Kitkat = 19,
		Lollipop = 21,
		M = 23,
		N = 24,
		O = 26,
		P = 28,
	}

	/// <summary>The device the stand-in plays: fixed values.</summary>
	public static class Build
	{
		public static string Brand => "standin";
		public static string Model => "Stand-in phone";

		public static class VERSION
		{
			public static string Release => "9";
			public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
		}
	}

	public static class Environment
	{
		/// <summary>The shared storage folder: a folder under the system temp directory.</summary>
		public static Java.IO.File ExternalStorageDirectory {
			get {
				var path = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "android-standin", "sdcard");
				System.IO.Directory.CreateDirectory (path);
				return new Java.IO.File (path);
			}
		}
	}
}
