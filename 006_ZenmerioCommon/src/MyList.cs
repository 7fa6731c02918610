/*
 * An IList<T> whose entries live in the public Children list, and every list member forwards to
 * that list. Insert and RemoveAt are not virtual. AddFirst, AddLast and the enumerable constructor
 * go through Insert, and RemoveFirst and RemoveLast go through RemoveAt. So a subclass that
 * overrides Add or Remove sees AddAll but not those methods.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	[Serializable]
	public class MyList<T> : IList<T>, IClear
	{
		public List<T> Children { get; set; }

		public MyList()
		{
			Children = new List<T>();
		}

        public MyList(T entry): this()
        {
            Add(entry);
        }

        public MyList(IEnumerable<T> children): this()
        {
            foreach (T child in children)
            {
                // Each child goes in through AddLast, which inserts it at the end, so the input
                // order is kept.
                AddLast(child);
            }
        }

		/// <summary>
		/// Runs only in DEBUG builds; it breaks on a null Children list or on an index below 0 or
		/// above Count.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public void CheckWithinRange(int index, bool equalToCountOK)
		{
            var children = this.Children;
            if (children == null)
            {
                CommonDebug.UnexpectedInputBreakpoint();
                return;
            }
			if (index < 0 || index > children.Count)
			{
				CommonDebug.UnexpectedInputBreakpoint();
			}
		}

        public IEnumerable<T> GetChildren()
        {
            return Children;
        }

        public T First
        {
            get
            {
                // An empty list yields default(T) instead of throwing, and Last does the same.
                return Children.FirstOrDefault();
            }
        }

        public T Last
        {
            get
            {
                return Children.LastOrDefault();
            }
        }

        public bool IsEmpty
        {
            get
            {
                return Count == 0;
            }
        }

        public virtual void AddFirst(params T[] items)
        {
            // The indexes rise from 0, so AddFirst(a, b) on [c] gives [a, b, c] and keeps the
            // given order.
            var index = 0;
            foreach (var child in items)
            {
                Insert(index, child);
                index++;
            }
        }

        public virtual void AddLast(params T[] items)
        {
            // Starts at the current count, so the items land at the end in the given order.
            var index = Count;
            foreach (var child in items)
            {
                Insert(index, child);
                index++;
            }
        }

        public virtual bool RemoveFirst()
        {
            bool isEmpty = IsEmpty;
            if (!isEmpty)
            {
                RemoveAt(0);
            }
            // False means the list was already empty and nothing was removed.
            var result = !isEmpty;
            return result;
        }

        public virtual bool RemoveLast()
        {
            bool isEmpty = IsEmpty;
            if (!isEmpty)
            {
                var count = Count;
                RemoveAt(count - 1);
            }
            var result = !isEmpty;
            return result;
        }

        public virtual void AddAll(MyList <T> otherList)
        {
            foreach (var child in otherList)
            {
                Add(child);
            }
        }

		#region IList<T> implementation

		#region IList<T> implementation

		public int IndexOf(T item)
		{
			return Children.IndexOf(item);
		}

		public void Insert(int index, T item)
		{
			Children.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			Children.RemoveAt(index);
		}

		public T this[int index]
		{
			get
			{
				return Children[index];
			}
			set
			{
				Children[index] = value;
			}
		}
		#endregion

		#region ICollection<T> implementation

		public virtual void Add(T item)
		{
            Children.Add(item);
		}

		public virtual void Clear()
		{
			Children.Clear();
		}

		public bool Contains(T item)
		{
			return Children.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			Children.CopyTo(array, arrayIndex);
		}

		public virtual bool Remove(T item)
		{
			return Children.Remove(item);
		}

		public int Count
		{
			get
			{
				return Children.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region IEnumerable<T> implementation

		public IEnumerator<T> GetEnumerator()
		{
			// Enumeration uses List<T>'s enumerator, so changing the list during a foreach throws
			// InvalidOperationException.
			return Children.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Children.GetEnumerator();
		}

		#endregion
		#endregion
	}
}
