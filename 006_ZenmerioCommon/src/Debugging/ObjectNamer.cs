using System.Runtime.CompilerServices;
using System.Threading;

namespace Zenmerio.Common.Debugging
{
	/// <summary>
	/// Short names that tell objects apart in debug output: the type name and a number given to each
	/// object the first time it is named.
	/// </summary>
	public static class ObjectNamer
	{
		class Index
		{
			public int Value;
		}

		static readonly ConditionalWeakTable<object, Index> _Indexes = new ConditionalWeakTable<object, Index>();
		static int _NextIndex;

		/// <summary>
		/// The object's number; the same object always gets the same one.
		/// </summary>
		public static int NameIndexOfObject(object o)
		{
			if (o == null)
			{
				return -1;
			}
			return _Indexes.GetValue(o, _ => new Index { Value = Interlocked.Increment(ref _NextIndex) }).Value;
		}

		/// <summary>
		/// The type name without the generic arity ("List" for List`1).
		/// </summary>
		public static string GetTypeNameWithoutBacktick(object o)
		{
			if (o == null)
			{
				return "null";
			}
			string name = o.GetType().Name;
			int backtick = name.IndexOf('`');
			return backtick < 0 ? name : name.Substring(0, backtick);
		}

		/// <summary>
		/// For example "ButtonElement#12".
		/// </summary>
		public static string NameForObject(this object o)
		{
			if (o == null)
			{
				return "null";
			}
			return GetTypeNameWithoutBacktick(o) + "#" + NameIndexOfObject(o);
		}
	}
}
