/*
 * Element holding an ordered list of typed children, which also acts as an IList over them.
 * Measuring and arranging are delegated to a replaceable IMeasureFamilyN strategy, which defaults
 * to FamilyMeasureStrategiesN.Default; the copy constructor takes the other element's strategy.
 * Insert and Add set the child's parent to this list, while the indexer setter, Remove, RemoveAt
 * and Clear leave parents as they were.
 */
using Zenmerio.Common.Graphics.AccessibilityStrats;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	public class ListElement<TEntry> : BorderedElement, IList<TEntry>
    where TEntry : IElement
	{
        
        public List<TEntry> Children { get; set; } = new List<TEntry>();

		public ListElement(IElement parent, ListElement<TEntry> other) : base(parent, other)
		{
		// Only the strategy is taken from the other element here; anything else is left to the
		// base constructor.
		MeasureArrangeStrategy = other.MeasureArrangeStrategy;
		}

		public IMeasureFamilyN MeasureArrangeStrategy { get; set; }

		public override void MeasureChildren(SizeF internalAvailable)
		{
			MeasureArrangeStrategy.MeasureChildren(this, internalAvailable);
		}
		public override string CopyText()
		{
			// Joins each child's copy text with tabs and puts none before the first. Children "a",
			// "b", "c" give "a\tb\tc", and no children give "".
			string text = "";
			bool isFirst = true;
			foreach (var childElement in Children)
			{
				IElement iChild = childElement as IElement;
				if (isFirst)
				{
					isFirst = false;
				}
				else
				{
					text += "\t";
				}
				text += iChild.CopyText();
			}

			return text;
		}
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var meas = MeasureArrangeStrategy;
			// The children are cast to IElement lazily, as the strategy enumerates them.
			var iChildren = from childElement in Children
							select childElement as IElement;
			meas.UnadjustedArrangeChildren(internalSize, this, iChildren);
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
		{
			return MeasureArrangeStrategy.DoUnadjustedMeasureSelfAfterMeasuringChildren(this, internalAvailable);
		}

		public override AccessibilityStrategy GetAccessibilityStrategy(bool tryHard)
		{
			return AccessibilityStrategies.LocalThenChildren;
		}

		/// <summary>
		/// The cast succeeds because IEnumerable&lt;T&gt; is covariant, which holds when TEntry is
		/// a reference type.
		/// </summary>
		protected override IEnumerable<IElement> DoGetDefaultChildren() => Children as IEnumerable<IElement>;
		public ListElement(IElement parent) : base(parent)
		{
			MeasureArrangeStrategy = FamilyMeasureStrategiesN.Default;
		}

		#region IList<TEntry> Implementation

		public int IndexOf(TEntry item)
		{
			return Children.IndexOf(item);
		}

		public void Insert(int index, TEntry item)
		{
			Children.Insert(index, item);
			// Adding through Insert or Add is what links the child back to this list as its
			// parent.
			IElementAdditions.SetParent(item, this);
		}

		public void RemoveAt(int index)
		{
			Children.RemoveAt(index);
		}

		public TEntry this[int index]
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

		public void Add(TEntry item)
		{
			Children.Add(item);
			IElementAdditions.SetParent(item, this);
		}

		public void Clear()
		{
			Children.Clear();
		}

		public bool Contains(TEntry item)
		{
			return Children.Contains(item);
		}

		public void CopyTo(TEntry[] array, int arrayIndex)
		{
			Children.CopyTo(array, arrayIndex);
		}

		public bool Remove(TEntry item)
		{
			return Children.Remove(item);
		}

		public int Count => Children.Count;

		public bool IsReadOnly => false;

		public IEnumerator<TEntry> GetEnumerator()
		{
			return Children.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Children.GetEnumerator();
		}
		
		#endregion
	}

}
