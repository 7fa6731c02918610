/*
 * Holds an ordered list of attribute nodes, which may contain nulls, and carries the attribute
 * tree's operations through that list: cloning, string replacement, equality, conversion to plain
 * objects and trimming by met requirements. Each of these works entry by entry and keeps the
 * order. Cloning, replacement and conversion map a null entry to null, and trimming keeps null
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	/// <summary>
	/// An ordered list node.
	/// </summary>
	public class ArrayAttribute : GenericAttribute, IEnumerable<GenericAttribute>
	{
		public List<GenericAttribute> Payload { get; private set; }

		public ArrayAttribute()
		{
			Payload = new List<GenericAttribute>();
		}

		public ArrayAttribute(IEnumerable<GenericAttribute> entries)
		{
			// A null sequence gives an empty list. ToList copies the entries into a new list, so
			// later changes to the source sequence do not reach Payload.
			Payload = entries == null ? new List<GenericAttribute>() : entries.ToList();
		}

		/// <summary>
		/// Returns the live list, so changes made through it change this node.
		/// </summary>
		public override object PayloadObject => Payload;

		public int Count => Payload.Count;

		public GenericAttribute this[int index]
		{
			get
			{
				return Payload[index];
			}
			set
			{
				Payload[index] = value;
			}
		}

		public void Add(GenericAttribute entry)
		{
			Payload.Add(entry);
		}

		public void RemoveAt(int index)
		{
			Payload.RemoveAt(index);
		}

		public IEnumerator<GenericAttribute> GetEnumerator()
		{
			return Payload.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override TResult Accept<TResult>(IResultingAttributeVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}

		public override GenericAttribute CloneAttribute()
		{
			// A deep copy: each non-null entry is cloned in its own position, and nulls stay null.
			return new ArrayAttribute(Payload.Select(a => a?.CloneAttribute()));
		}

		public override GenericAttribute CloneAttributeButReplaceString(string oldValue, string newValue)
		{
			return new ArrayAttribute(Payload.Select(a => a?.CloneAttributeButReplaceString(oldValue, newValue)));
		}

		public override bool EqualsAttribute(GenericAttribute other)
		{
			var otherArray = other as ArrayAttribute;
			// Equal only to another array of the same length whose entries match at the same
			// positions, so order matters: [a, b] does not equal [b, a].
			if (otherArray == null || otherArray.Count != Count)
			{
				return false;
			}
			for (int i = 0; i < Count; i++)
			{
				if (!GenericAttributeAdditions.AttributesAreEqual(Payload[i], otherArray.Payload[i], true))
				{
					return false;
				}
			}
			return true;
		}

		public override object ToNonAttributeObjectRecursively(bool keepWrappedStrings)
		{
			return Payload.Select(a => a?.ToNonAttributeObjectRecursively(keepWrappedStrings)).ToList();
		}

		/// <summary>
		/// The entries whose requirements are met (checked deeper only when recursive).
		/// </summary>
		public new ArrayAttribute TrimWithMetRequirements(Requirements met, bool recursive = true)
		{
			// The cast holds because DoTrimWithMetRequirements returns the new ArrayAttribute it
			// builds.
			return (ArrayAttribute)DoTrimWithMetRequirements(met, recursive);
		}

		protected internal override GenericAttribute DoTrimWithMetRequirements(Requirements met, bool recursive)
		{
			// Builds a new array and leaves this one unchanged.
			var kept = new ArrayAttribute();
			foreach (var entry in Payload)
			{
				GenericAttribute trimmed = entry;
				if (entry != null)
				{
					var dictionary = entry as DictionaryAttribute;
					// When recursive, each entry trims itself and is dropped when that returns
					// null. Otherwise only dictionary entries are checked, against their required
					// keys, and other entries are kept as they are.
					if (recursive)
					{
						trimmed = entry.DoTrimWithMetRequirements(met, true);
					}
					else if (dictionary != null && !met.MeetsAll(dictionary.RequiredKeys()))
					{
						trimmed = null;
					}
					if (trimmed == null)
					{
						continue;
					}
				}
				kept.Add(trimmed);
			}
			return kept;
		}

		public override string ToString()
		{
			return "[" + string.Join(", ", Payload.Select(a => a?.ToString() ?? "null")) + "]";
		}
	}
}
