/*
 * Wraps a List<T> held in Payload and runs callbacks on items as they enter it. Add, Insert and
 * the indexer setter call Operate, which runs the prep callback and then the act callback with the
 * item and its index. OperateAll, PrepAll and ResetAll pass every payload item through
 * RetryingEnumerate with a count of 3, and the flag on the first two runs ResetAll beforehand.
 * Removal, Clear, lookup, copying and enumeration go straight to the payload and run no callback.
 * Payload is set by the constructor and is read by nearly every member, so it must not be null.
 */
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;

using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Collections
{
	public class ManagedList<T> : IList<T>
	{
		/// <summary>
		/// Runs first for each item in Operate and is the only callback Prep runs; either callback
		/// may be null.
		/// </summary>
		private Action<T, int> _IdempotentPrep = null;
		private Action<T, int> _IdempotentAct = null;
        //-----------------------------------------------------------------------
        public override string ToString()
        {
            // Name comes from NameForObject, so this shows that name with the payload's item
            // count.
            return $"{this.Name} count={this.Count}";
        }

		//-----------------------------------------------------------------------
		public Action<T, int> IdempotentPrep 
		{ 
			get
			{
				return this._IdempotentPrep;
			}

			set
			{
				this._IdempotentPrep = value;
			}
		}
		//-----------------------------------------------------------------------
		public Action<T, int> IdempotentAct
		{
			get
			{
				return this._IdempotentAct;
			}

			set
			{
				this._IdempotentAct = value;
			}
		}

		//-----------------------------------------------------------------------
		public Action<T, int> IdempotentOperator
		{
			get
			{
				var prep = this.IdempotentPrep;
				var act = this.IdempotentAct;
				// The callbacks are captured when this property is read, so later changes do not
				// affect an operator already taken. A missing callback is skipped, as in Prep.
				Action<T, int> ret = (t, n) =>
				{
					prep?.Invoke(t, n);
					act?.Invoke(t, n);
				};

				return ret;
			}

			// Setting an operator replaces both callbacks: it becomes the act, with no prep.
			set
			{
				this.IdempotentPrep = null;
				this.IdempotentAct = value;
			}
		}

		//-----------------------------------------------------------------------
		public Action<T> ResetOperator { get; set; }

		//-----------------------------------------------------------------------
		public List<T> Payload { get; set; }
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		public void OperateAll(bool resetFirst = false)
		{
			if(resetFirst)
			{
                this.ResetAll();
			}

            // Because Operate runs prep and then act, OperateAll applies both callbacks to each
            // item, while PrepAll below applies prep only.
            this.Payload.RetryingEnumerate((item, i) => { this.Operate(item, i); }, 3);
		}

		//-----------------------------------------------------------------------
		public void PrepAll(bool resetFirst = false)
		{
			if(resetFirst)
			{
                this.ResetAll();
			}

            this.Payload.RetryingEnumerate((item, i) => { this.Prep(item, i); }, 3);
		}

		//-----------------------------------------------------------------------
		public void ResetAll()
		{
			// When no reset operator is set, ResetAll does nothing, so resetFirst is then
			// harmless.
			var resetOperator = this.ResetOperator;
			if(resetOperator != null)
			{
                this.Payload.RetryingEnumerate(resetOperator, 3);
			}
		}

        //-----------------------------------------------------------------------
        public ManagedList(Action<T, int> idempotentPrep, Action<T, int> idempotentAct, Action<T> resetOperator, List<T> list)
        {
            this.Payload = list;
            this.IdempotentPrep = idempotentPrep;
            this.IdempotentAct = idempotentAct;
            this.ResetOperator = resetOperator;
        }

		//-----------------------------------------------------------------------
		public string Name
		{
			get
			{
				return this.NameForObject();
			}
		}
		//-----------------------------------------------------------------------
		public void Reset(T item)
		{
			// Unlike ResetAll, this invokes ResetOperator with no null check.
			this.ResetOperator(item);
		}

		//-----------------------------------------------------------------------
		public void Prep(T item, int i)
		{
			this.IdempotentPrep?.Invoke(item, i);
		}

		//-----------------------------------------------------------------------
		public void Operate(T item, int i)
		{
			// The IdempotentOperator getter always returns a delegate, so the call always happens;
			// with both callbacks null it does nothing.
			this.IdempotentOperator?.Invoke(item, i);
		}

		//-----------------------------------------------------------------------
		public int IndexOf(T item)
		{
			return this.Payload.IndexOf(item);
		}

		//-----------------------------------------------------------------------
		public void Insert(int index, T item)
		{
			this.Payload.Insert(index, item);
			// The item is stored first, and Operate gets the index it now occupies. Items after it
			// shift up by one but are not operated again.
			this.Operate(item, index);
		}

		//-----------------------------------------------------------------------
		public void RemoveAt(int index)
		{
			// Removal paths run no callback, not even ResetOperator, on the item that leaves.
			this.Payload.RemoveAt(index);
		}

		//-----------------------------------------------------------------------
		public T this[int index]
		{
			get
			{
				// Out-of-range reads are clamped rather than rejected. For example, with Count 3,
				// index 5 reads item 2 and index -1 reads item 0.
				if(index < 0 || index >= this.Payload.Count)
				{
					index = index.RestrictToRange(0, this.Payload.Count - 1);
				}

				return this.Payload[index];
			}

			set
			{
				// The setter does not clamp. Operate runs before the store, so the callbacks see
				// the new item while the old one is still in Payload at that index.
				this.Operate(value, index);
				this.Payload[index] = value;
			}
		}

		//-----------------------------------------------------------------------
		public void Add(T item)
		{
			// The index is taken before Add. With Count 4, the item lands at 4 and Operate gets 4.
			var index = this.Count;
			this.Payload.Add(item);
			this.Operate(item, index);
		}

		//-----------------------------------------------------------------------
		public void Clear()
		{
			this.Payload.Clear();
		}

		//-----------------------------------------------------------------------
		public bool Contains(T item)
		{
			return this.Payload.Contains(item);
		}

		//-----------------------------------------------------------------------
		public void CopyTo(T[] array, int arrayIndex)
		{
			this.Payload.CopyTo(array, arrayIndex);
		}

		//-----------------------------------------------------------------------
		public int Count
		{
			get
			{
				return this.Payload.Count;
			}
		}

		//-----------------------------------------------------------------------
		public bool IsReadOnly
		{
			get
			{
				// The list is always writable through this wrapper.
				return false;
			}
		}

		//-----------------------------------------------------------------------
		public bool Remove(T item)
		{
			return this.Payload.Remove(item);
		}

		//-----------------------------------------------------------------------
		public IEnumerator<T> GetEnumerator()
		{
			return this.Payload.GetEnumerator();
		}

		//-----------------------------------------------------------------------
		System.Collections.IEnumerator
        System.Collections.IEnumerable.GetEnumerator()
		{
			return this.Payload.GetEnumerator();
		}
	}
}
