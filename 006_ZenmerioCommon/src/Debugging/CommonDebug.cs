using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Zenmerio.Common.Debugging
{
	/// <summary>
	/// Debug logging, a record of recent operations (for crash reports) and the breakpoint helpers.
	/// A breakpoint helper records what happened and stops in an attached debugger, unless a caller
	/// has raised the break count (around ToDebugString, for instance).
	/// </summary>
	public static partial class CommonDebug
	{
		#region Writing

		static Action<string> _WriteLine = s => System.Diagnostics.Debug.WriteLine(s);

		/// <summary>
		/// The platform sets where log lines go; null restores the default debug output.
		/// </summary>
		public static void SetWriteLine(Action<string> writeLine)
		{
			_WriteLine = writeLine ?? (s => System.Diagnostics.Debug.WriteLine(s));
		}

		static int _IndentLevel;

		public static void Indent()
		{
			_IndentLevel++;
		}

		public static void Outdent()
		{
			if (_IndentLevel > 0)
			{
				_IndentLevel--;
			}
		}

		public static void WriteLine(string line)
		{
			string indented = new string(' ', 2 * _IndentLevel) + line;
			_WriteLine(indented);
		}

		public static void LogLineIf(bool condition, params object[] items)
		{
			if (condition)
			{
				WriteLine(CombineDebugString(items));
			}
		}

		static readonly HashSet<string> _LoggedOnce = new HashSet<string>();

		/// <summary>
		/// Logs a line only the first time the same text comes.
		/// </summary>
		public static void LogLineOnce(params object[] items)
		{
			string line = CombineDebugString(items);
			bool isNew;
			lock (_LoggedOnce)
			{
				isNew = _LoggedOnce.Add(line);
			}
			if (isNew)
			{
				WriteLine(line);
			}
		}

		public static void LogColored(int colorIndex, params object[] items)
		{
			WriteLine(CombineDebugString(items));
		}

		public static void LogColoredOnce(int colorIndex, params object[] items)
		{
			LogLineOnce(items);
		}

		static readonly Dictionary<string, DateTime> _LastPerSecond = new Dictionary<string, DateTime>();

		/// <summary>
		/// Logs a line at most once a second for the same text.
		/// </summary>
		public static void LogColoredPerSecond(int colorIndex, params object[] items)
		{
			string line = CombineDebugString(items);
			DateTime now = DateTime.UtcNow;
			lock (_LastPerSecond)
			{
				DateTime last;
				if (_LastPerSecond.TryGetValue(line, out last) && (now - last).TotalSeconds < 1)
				{
					return;
				}
				_LastPerSecond[line] = now;
			}
			WriteLine(line);
		}

		static HashSet<string> _AllTags = new HashSet<string>();

		/// <summary>
		/// Tags whose lines are shown; the debug console options toggle them.
		/// </summary>
		public static HashSet<string> ShowingTags { get; } = new HashSet<string>();

		public static List<string> GetAllTags()
		{
			lock (_AllTags)
			{
				return _AllTags.OrderBy(t => t).ToList();
			}
		}

		/// <summary>
		/// Every tag used is remembered for the options list; only lines of showing tags are written.
		/// </summary>
		public static void LogTagged(string tag, params object[] items)
		{
			lock (_AllTags)
			{
				_AllTags.Add(tag);
			}
			if (ShowingTags.Contains(tag))
			{
				WriteLine(tag + ": " + CombineDebugString(items));
			}
		}

		#endregion

		#region Debug strings

		/// <summary>
		/// A debug-friendly text of one object: IDebugString's own text, "null", or ToString.
		/// </summary>
		public static string GetDebugString(object o)
		{
			if (o == null)
			{
				return "null";
			}
			var debugString = o as IDebugString;
			if (debugString != null)
			{
				return debugString.ToDebugString();
			}
			var exception = o as Exception;
			if (exception != null)
			{
				return exception.GetType().Name + ": " + exception.Message;
			}
			return o.ToString();
		}

		/// <summary>
		/// The debug strings of the items joined by spaces.
		/// </summary>
		public static string CombineDebugString(params object[] items)
		{
			if (items == null)
			{
				return "null";
			}
			return string.Join(" ", items.Select(GetDebugString));
		}

		/// <summary>
		/// Collected debug text that the debug screens show.
		/// </summary>
		public static string DebugString { get; set; } = "";

		public static void AppendToDebugString(string text)
		{
			DebugString = (DebugString ?? "") + text;
		}

		public static Func<string> GetStackTrace { get; set; } = () => Environment.StackTrace;

		#endregion

		#region Recent operations

		const int LongQueueLength = 100;
		const int ShortQueueLength = 10;

		static readonly Queue<string> _RecentOperations = new Queue<string>();
		static readonly Queue<string> _ShortQueueOperations = new Queue<string>();

		static void Enqueue(Queue<string> queue, int length, string text)
		{
			lock (queue)
			{
				queue.Enqueue(text);
				while (queue.Count > length)
				{
					queue.Dequeue();
				}
			}
		}

		/// <summary>
		/// Remembers an operation among the last hundred, which crash reports show.
		/// </summary>
		public static void RecordOperation(params object[] items)
		{
			Enqueue(_RecentOperations, LongQueueLength, CombineDebugString(items));
		}

		/// <summary>
		/// For frequent operations (drawing): only the last few are kept.
		/// </summary>
		public static void RecordOperationOnShortQueue(params object[] items)
		{
			Enqueue(_ShortQueueOperations, ShortQueueLength, CombineDebugString(items));
		}

		/// <summary>
		/// The recorded operations, oldest first, then the short queue.
		/// </summary>
		public static string RecentOperationsDebugText
		{
			get
			{
				List<string> lines;
				lock (_RecentOperations)
				{
					lines = _RecentOperations.ToList();
				}
				lock (_ShortQueueOperations)
				{
					lines.AddRange(_ShortQueueOperations);
				}
				return string.Join(Environment.NewLine, lines);
			}
		}

		#endregion

		#region Breakpoints

		static int _BreakCount;

		/// <summary>
		/// While raised, breakpoints are recorded but do not stop.
		/// </summary>
		public static void IncrementBreakCount()
		{
			System.Threading.Interlocked.Increment(ref _BreakCount);
		}

		public static void DecrementBreakCount()
		{
			System.Threading.Interlocked.Decrement(ref _BreakCount);
		}

		public static void BreakPoint(string reason = null, Exception e = null)
		{
			RecordOperation("Breakpoint", reason ?? "", e?.Message ?? "");
			if (_BreakCount <= 0 && Debugger.IsAttached)
			{
				Debugger.Break();
			}
		}

		public static void ShouldNeverHappenBreakpoint()
		{
			BreakPoint("Should never happen");
		}

		public static void UnexpectedInputBreakpoint()
		{
			BreakPoint("Unexpected input", new ArgumentException());
		}

		public static void InvalidOperationBreakpoint()
		{
			BreakPoint("Invalid operation", new InvalidOperationException());
		}

		public static void NotFoundBreakPoint()
		{
			BreakPoint("Not found");
		}

		public static void NoteException(Exception e)
		{
			BreakPoint(e?.GetType().Name, e);
		}

		/// <summary>
		/// Stops at a breakpoint when o is null; returns whether it is not null.
		/// </summary>
		public static bool ReturningNullCheck(object o)
		{
			bool ok = o != null;
			if (!ok)
			{
				BreakPoint("Null");
			}
			return ok;
		}

		/// <summary>
		/// Stops at a breakpoint when any of the objects is null; returns whether none is.
		/// </summary>
		public static bool ReturningNullCheck(params object[] objects)
		{
			bool ok = objects != null && objects.All(o => o != null);
			if (!ok)
			{
				BreakPoint("Null");
			}
			return ok;
		}

		/// <summary>
		/// Throws when o is null.
		/// </summary>
		public static void HardNullCheck(object o)
		{
			if (o == null)
			{
				BreakPoint("Null");
				throw new ArgumentNullException();
			}
		}

		public static bool ReturningAssert(bool condition)
		{
			if (!condition)
			{
				BreakPoint("Assertion failed");
			}
			return condition;
		}

		public static void Assert(bool condition)
		{
			ReturningAssert(condition);
		}

		public static void Assert(Func<bool> condition)
		{
			ReturningAssert(condition());
		}

		/// <summary>
		/// Coordinates that are not finite are a drawing fault.
		/// </summary>
		public static void CheckCoordinates(float x, float y)
		{
			if (float.IsNaN(x) || float.IsInfinity(x) || float.IsNaN(y) || float.IsInfinity(y))
			{
				BreakPoint("Bad coordinates", new ArgumentException(x + "," + y));
			}
		}

		#endregion

		#region Flagging

		/// <summary>
		/// Set while debugging one object; lines about it carry a mark.
		/// </summary>
		public static bool Flag { get; set; }

		/// <summary>
		/// The object under study, if any.
		/// </summary>
		public static object FlaggedObject { get; set; }

		public static bool ObjectIsFlagged(object o)
		{
			return o != null && ReferenceEquals(o, FlaggedObject);
		}

		public static void FlagLog(object o, params object[] items)
		{
			if (ObjectIsFlagged(o))
			{
				WriteLine(CombineDebugString(o) + " " + CombineDebugString(items));
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// Timers kept referenced until they fire.
		/// </summary>
		public static List<object> DebugTimers { get; } = new List<object>();

		static readonly List<Assembly> _WJAssemblies = new List<Assembly>();

		/// <summary>
		/// The app's own assemblies, whose types the debug tools list.
		/// </summary>
		public static IReadOnlyList<Assembly> WJAssemblies => _WJAssemblies;

		public static void RegisterWJAssemblyContainingType(Type type)
		{
			var assembly = type.GetTypeInfo().Assembly;
			if (!_WJAssemblies.Contains(assembly))
			{
				_WJAssemblies.Add(assembly);
			}
		}

		/// <summary>
		/// Marks values as deliberately unused.
		/// </summary>
		public static void Ignore(params object[] ignored)
		{
		}

		public static void DoNothing()
		{
		}

		#endregion
	}
}
