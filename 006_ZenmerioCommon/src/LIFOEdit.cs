/*
 * Records an edit as three parts applied in a fixed order: an optional clear, then NDeletes
 * removals from the front of the list, then appending Adds. Apply and ApplyWithFunctor both call
 * Simplify first, so applying an edit can change the edit itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	/// <summary>
	/// Represents a sequence of edits to a "list", such as deleting the first character of a string,
	/// performing a clear operation or appending. The edit makes sense even when no list is present, and can later be applied to the list.
	/// Last In First Out (LIFO)
	/// </summary>
	public class LIFOEdit<TEntry> : IIsEmpty
	{
		public int NDeletes { get; set; }

		public List<TEntry> Adds { get; set; }

		public bool ClearFirst { get; set; }

		public LIFOEdit(int nDeletes = 0, List<TEntry> adds = null, bool clearFirst = false)
		{
			NDeletes = nDeletes;
			// The given list is kept, not copied, so later changes to Adds also change the
			// caller's list.
			Adds = adds ?? new List<TEntry>();
			ClearFirst = clearFirst;
		}

		public bool IsEmpty
		{
			get
			{
				bool r = true;
				if (Adds.Count > 0 || NDeletes > 0 || ClearFirst)
				{
					r = false;
				}
				return r;
			}
		}

		/// <summary>
		/// Acts only when not clearing and the deletes outnumber the list's items; the surplus
		/// deletes cancel that many of the oldest pending Adds, and NDeletes drops to the list's
		/// count.
		/// </summary>
		public void Simplify<TAny>(IList<TAny> willApplyList)
		{
			int listCount = willApplyList.Count();
			if (!ClearFirst)
			{
				int localDeletes = NDeletes;
				if (localDeletes > listCount)
				{
					List<TEntry> localAdds = Adds;
					int addsCount = localAdds.Count();
					int combinedCount = localDeletes - listCount;
					// Example: a list of 2, NDeletes 5 and Adds [a,b,c,d] give a surplus of 3, so
					// Adds becomes [d] and NDeletes 2. A surplus larger than Adds.Count makes
					// RemoveRange throw ArgumentException.
					localAdds.RemoveRange(0, combinedCount);
					this.NDeletes = localDeletes - combinedCount;
				}
			}
		}

		public void Apply(IList<TEntry> list)
		{
			Simplify(list);

			if (ClearFirst)
			{
				list.Clear();
			}
			else
			{
				int localDeletes = NDeletes;
				for (int i = 0; i < localDeletes; i++)
				{
					list.RemoveAt(0);
				}
			}

			foreach (TEntry add in Adds.ToList())
			{
				list.Add(add);
			}
		}

		public LIFOEdit<TOtherEntry> ApplyFunctor<TOtherEntry>(Func<TEntry, TOtherEntry> functor)
		{
			var mappedAdds = Adds.Select(e => functor(e)).ToList();
			var mappedDeletes = NDeletes;
			var mappedClear = ClearFirst;
			return new LIFOEdit<TOtherEntry>(mappedDeletes, mappedAdds, mappedClear);
		}

		public void ApplyWithFunctor<TOtherEntry>(Func<TEntry, TOtherEntry> functor, IList<TOtherEntry> otherList)
		{
			Simplify(otherList);
			
			if (ClearFirst)
			{
				otherList.Clear();
			}
			else
			{
				var localDeletes = NDeletes;
				for (int i = 0; i < localDeletes; i++)
				{
					otherList.RemoveAt(0);
				}
			}
			
			foreach (TEntry add in Adds)
			{
				TOtherEntry mappedAdd = functor(add);
				otherList.Add(mappedAdd);
			}
		}

		public void Concatenate(LIFOEdit<TEntry> otherEdit)
		{
			// The ClearFirst of otherEdit is not carried over; only its deletes and adds are
			// merged into this edit.
			int totalDeletes = this.NDeletes + otherEdit.NDeletes;
			List<TEntry> localAdds = this.Adds;
			localAdds.AddRange(otherEdit.Adds);
			this.NDeletes = totalDeletes;
		}

		public void Add(TEntry addMe)
		{
			Adds.Add(addMe);
		}

		public void Remove(int n)
		{
			NDeletes += n;
		}

		/// <summary>
		/// Returns whether anything was pending before it was discarded.
		/// </summary>
		public bool Reset()
		{
			bool r = !IsEmpty;
			Adds.Clear();
			NDeletes = 0;
			ClearFirst = false;
			return r;
		}

		public void AppendClear()
		{
			Reset();
			ClearFirst = true;
		}
	}
}
