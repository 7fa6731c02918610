/*
 * Makes a bordered element behave as a list of its own child elements. The generic ListElement
 * stores a List<TEntry> and forwards every IList member to it. The same list is also handed out as
 * the element's default children, so any add, remove or replace is immediately what the element
 * reports. The non-generic ListElement fixes TEntry to IElement.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public abstract class ListElement<TEntry> : BorderedElement, IList<TEntry> where TEntry : IElement
    {
        /// <summary>
        /// The caller's list is stored by reference, not copied, so later changes made through
        /// either side are shared.
        /// </summary>
        public ListElement(List<TEntry> children)
        {
            Children = children;
        }
        public ListElement() : this(new List<TEntry>()) { }
        /// <summary>
        /// Assigning a new list redirects all following list operations and GetDefaultChildren to
        /// that list.
        /// </summary>
        public List<TEntry> Children { get; set; }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var children = Children;
            // This presents the same list as IElement children through IEnumerable covariance,
            // without building a new collection.
            var enumerable = children as IEnumerable<IElement>;
            return enumerable;
        }

        public int IndexOf(TEntry item)
        {
            return Children.IndexOf(item);
        }

        public void Insert(int index, TEntry item)
        {
            Children.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            Children.RemoveAt(index);
        }

        public TEntry this[int index]
        {
            get { return Children[index]; }
            set { Children[index] = value; }
        }

        public void Add(TEntry item)
        {
            Children.Add(item);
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

        public int Count
        {
            get { return Children.Count; }
        }

        /// <summary>
        /// Always false, because Children accepts Insert, Remove and Clear.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }


        #region IEnumerable implementation

        /// <summary>
        /// This is the List enumerator, so changing Children during a foreach throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<TEntry> GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            var enumerator = Children.GetEnumerator();
            return enumerator;
        }
        #endregion
    }

    /// <summary>
    /// not generic ver
    /// </summary>
    public class ListElement : ListElement<IElement>
    {
        public ListElement() : base() { }
    }

}
