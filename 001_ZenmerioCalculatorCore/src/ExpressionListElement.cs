/*
 * Base for elements that hold an ordered list of child expression elements and expose it as an
 * IList by passing every list member straight to Children. Cursor layout, cursor frames and touch
 * hit-testing are also handed on to the children. PrepareUpdate sends each child the state at its
 * own index, but only after CanUpdate has accepted the whole list state. Subclasses pass null
 * children to the constructor and assign Children once they have built their own elements.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core
{
    public abstract partial class ExpressionListElement<TEntry> : ExpressionContentElement, IList<TEntry> where TEntry : IExpressionElement
       
    {
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            return Children as IEnumerable <IElement>;
        }

        public override RectangleF GetCursorFrame(bool adjustForMyPadding)
        {
            // Casts each entry to IExpressionElement so the shared descendant-frame helper can
            // work out the cursor frame from the children.
            IEnumerable<IExpressionElement> asIExpression = this.Children.Select(e=>(IExpressionElement) e);
            return this.GetDescendantCursorFrame(asIExpression, adjustForMyPadding);
        }

        public override void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
        {
            // CanUpdate has already checked that the counts match, so indexing childStates by the
            // child index stays in range. When it returns false, nothing is updated here.
            if (CanUpdate(state))
            {
                List<TEntry> myChildren = Children;
                ExpressionUIStateList list = state as ExpressionUIStateList;
                List<IExpressionUIState> childStates = list.Children;
                for (int i=0, ii=myChildren.Count; i<ii; i++)
                {
                    TEntry child = myChildren[i];
                    IExpressionUIState childState = childStates[i];
                    // The invalidate value goes unchanged to every child.
                    child.PrepareUpdate(childState, invalidate);
                }

            }

        }

        public ExpressionListElement(IElement parent, ExpressionUIStateList stateList, IEnumerable<TEntry> children, ICurrentExpressionContext context)
            : base(parent, stateList, context)
        {
            // Takes its own list from the given sequence, or keeps null. Subclasses pass null and
            // fill Children later, and the list members below fail on a null Children.
            this.Children = children == null ? null : children.ToList();
        }

        #region ICollection<TEntry>

        /// <summary>
        /// These members only change or read Children. They create, measure or invalidate nothing,
        /// so a caller that edits the list must handle layout itself.
        /// </summary>
        public int IndexOf(TEntry item)
        {
            return this.Children.IndexOf(item);
        }

        public void Insert(int index, TEntry item)
        {
            this.Children.Insert(index,item);
        }

        public void RemoveAt(int index)
        {
            this.Children.RemoveAt(index);
        }

        public TEntry this[int index]
        {
            get
            {
                return this.Children[index];
            }
            set
            {
                this.Children[index]=value;
            }
        }

        public void Add(TEntry item)
        {
            this.Children.Add(item);
        }

        public void Clear()
        {
            this.Children.Clear();
        }

        public bool Contains(TEntry item)
        {
            return this.Children.Contains(item);
        }

        public void CopyTo(TEntry[] array, int arrayIndex)
        {
            this.Children.CopyTo(array,arrayIndex);
        }

        public bool Remove(TEntry item)
        {
            return this.Children.Remove(item);
        }

        public int Count
        {
            get
            {
                return this.Children.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // The list can be changed through this interface.
                return false;
            }
        }

        #endregion

        #region IEnumerable<TEntry>

        public override void LayoutCursor()
        {
            // Enumerates this element, which yields Children in order, so each child lays out its
            // own cursor.
            foreach (TEntry child in this)
            {
                child.LayoutCursor();
            }
        }
        
        public IEnumerator<TEntry> GetEnumerator()
        {
            return this.Children.GetEnumerator();
        }

        #endregion

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)this.Children).GetEnumerator();
        }


        #endregion



        #region IGetTouchCursorInfo

        public override TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
        {
            // Starts at None, so a list with no children reports no cursor position.
            TouchToCursorInfo result=TouchToCursorInfos.None();
            foreach (TEntry child in this.Children)
            {
                IGetArranged name = child;
                PointF arrangedLocation = name.GetArranged().Location;
                // Turns the touch point into the child's own coordinates by subtracting its
                // arranged location. For example, a touch at (15,8) on a child arranged at (10,0)
                // becomes (5,8).
                PointF described = touchLocation.Minus(arrangedLocation);
                TouchToCursorInfo childUnder = ((IGetCursorInfo)name).GetCursorInfoForLocation(described);
                // Closer keeps the better of the running result and this child's answer, so every
                // child is tried and one answer remains.
                result=TouchToCursorInfo.Closer(result,childUnder);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Invalidation is overridden with an empty body, so calling it on a list element does
        /// nothing here.
        /// </summary>
        public override void Invalidate(InvalidationType type=InvalidationType.FrameBackgroundDraw)
        {
        }
    }

}
