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
    public abstract partial class ExpressionListElement<TEntry> where TEntry : IExpressionElement
    {
        public ExpressionListElement(ExpressionUIStateList stateList, IEnumerable<TEntry> children, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched) : base(stateList, context, direction, movesCursorWhenTouched)
        {
            // A null children sequence leaves Children null; a subclass must then assign Children
            // itself before use.
            Children = children?.ToList();
        }

        public List<TEntry> Children { get; set; }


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

        public override void PrepareNotifyCursorChanges()
        {
            foreach (IExpressionElement child in Children)
            {
                child.PrepareNotifyCursorChanges();
            }
        }
    }
}
