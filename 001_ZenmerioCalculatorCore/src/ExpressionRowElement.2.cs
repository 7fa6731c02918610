/*
 * Builds a row element from a list state by wrapping each child state in a newly created content
 * element. It also decides whether an existing row can be updated in place from a new state or
 * must be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
    public partial class ExpressionRowElement
    {
        /// <summary>
        /// The alignment is copied once from the list state at construction and is not kept in sync
        /// with it afterwards.
        /// </summary>
        public ExpressionRowElement(ExpressionUIStateList list, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched) : base(list, null, context, direction, movesCursorWhenTouched)
        {
            HorizontalAlignment = list.HorizontalAlignment;

            {
                var children = new List<IExpressionElement>();
                var statechildren = list.Children;
                var transparent = Color.Transparent;

                foreach (var c in statechildren)
                {
                    // Every child gets ScrollDirection.None, so only the row itself uses the
                    // direction passed in. The movesCursorWhenTouched flag is passed through to
                    // each child.
                    ScrollDirection irrelevant = ScrollDirection.None;
                    var myel = Graphics.AbstractExpressionElementFactory.CreateExpressionContentElement(c, context, irrelevant, movesCursorWhenTouched);
                    children.Add(myel);
                }

                Children = children;
            }
        }

        public HorizontalAlignmentEnum HorizontalAlignment { get; set; }

        /// <summary>
        /// The row returns the null rectangle instead of a cursor frame of its own.
        /// </summary>
        public override RectangleF GetCursorFrame()
        {
            return RectangleFAdditions.NullRect;
        }

        /// <summary>
        /// The result is true only when the state is a list with non-null children, the child count
        /// matches this row's, and every existing child accepts the state at the same index. For
        /// example, a 3-child row and a 4-child state give false without asking any child, and the
        /// first refusing child ends the loop.
        /// </summary>
        public override bool CanUpdate(AbstractExpressionUIState state)
        {
            var retval = false;
            var isgoodtype = state.IsList;
            if (isgoodtype)
            {
                var circstate = state as ExpressionUIStateList;
                var circchildren = circstate?.Children;
                if (circchildren != null)
                {
                    var circlist = Children;
                    var count = circlist.Count;
                    if (count == circchildren.Count)
                    {
                        retval = true;
                        for (var i = 0; i < count; i++)
                        {
                            var mystate = circchildren[i];
                            var myentry = circlist[i];
                            var willdo = myentry.CanUpdate(mystate);
                            if (!willdo)
                            {
                                retval = false;
                                break;
                            }
                        }
                    }
                }
            }
            return retval;
        }

    }
}
