using System.Collections.Generic;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common
{
	/// <summary>
	/// Process-wide instance, so the same name from anywhere yields the same lock object.
	/// </summary>
	public static class StaticNamedLock
	{
		static NamedLock _InnerLock = new NamedLock();

		public static object NamedObject(string name)
		{
			return _InnerLock.NamedObject(name);
		}

		public static NamedLock GetInnerLock()
		{
			return _InnerLock;
		}
	}

	public class NamedLock
	{
		/// <summary>
		/// Maps names to lock objects, one lock object per name.
		/// </summary>
		private Dictionary<string, object> LockDictionary = new Dictionary<string, object>();
		private object _dictionaryLock = new object();

		/// <summary>
		/// Gets an object which can be used as a lock, such as with the lock statement.
		/// </summary>
		public object NamedObject(string name)
		{
			object r;
			// Guards the dictionary so concurrent first requests for a name get one shared object.
			// Entries are never removed, and a null name throws from Dictionary.
			lock (_dictionaryLock)
			{
				LockDictionary.TryGetValue(name, out r);
				if (r == null)
				{
					r = new object();
					LockDictionary[name] = r;
				}
			}

			return r;
		}
	}
}
