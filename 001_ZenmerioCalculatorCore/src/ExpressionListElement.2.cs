using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Base for elements that show a list of child expression elements and expose them as a mutable
    /// IList; every list member forwards to Children, so Children must be set before any of them is
    /// used.
    /// </summary>
    public abstract class ExpressionListElement<TEntry> : ExpressionContentElement, IList<TEntry> where TEntry : IExpressionElement
    {
        public ExpressionListElement(ExpressionUIStateList stateList, IEnumerable<TEntry> children, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched) : base(stateList, context, direction, movesCursorWhenTouched)
        {
            // A null children sequence leaves Children null; a subclass must then assign Children
            // itself before use.
            Children = children?.ToList();
        }

        public List<TEntry> Children { get; set; }


        public override IEnumerable<IElement> GetDefaultChildren()
        {
            IEnumerable<TEntry> circlist = Children;
            // The cast succeeds through interface covariance only when TEntry is a reference type;
            // otherwise it yields null.
            IEnumerable<IElement> retval = circlist as IEnumerable<IElement>;
            return retval;
        }


        /// <summary>
        /// Children are updated only when CanUpdate accepts the whole state, so a partial update
        /// never happens.
        /// </summary>
        public override void PrepareUpdate(AbstractExpressionUIState state, InvalidationType invalidate)
        {
            var canUpdate = CanUpdate(state);
            if (canUpdate)
            {
                var circstate = state as ExpressionUIStateList;
                var circlist = Children;
                var count = circlist.Count;
                // Children get the derived invalidation type, so a Now request reaches them as
                // Later.
                var suggestInvalidationType = invalidate.InvalidationTypeForChildren;
                for (var i = 0; i < count; i++)
                {
                    var myentry = circlist[i];
                    // Pairs child and state by index, which relies on CanUpdate having matched the
                    // state list length to Children.
                    var mystate = circstate[i];
                    IExpressionElementAdditions.Update(myentry, mystate, suggestInvalidationType);
                }
            }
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
            get
            {
                return Children.Count;
            }
        }

        /// <summary>
        /// Always writable, so callers may add and remove children freely.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override void PrepareNotifyCursorChanges()
        {
            foreach (IExpressionElement child in Children)
            {
                child.PrepareNotifyCursorChanges();
            }
        }

        public IEnumerator<TEntry> GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            System.Collections.IEnumerable circlist = Children;
            var retval = circlist.GetEnumerator();
            return retval;
        }
    }
}
