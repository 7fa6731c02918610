/*
 * Holds the list element's child entries and passes cursor-change preparation down to them.
 */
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
    public abstract partial class ExpressionListElement<TEntry> where TEntry : IExpressionElement
    {
        public List<TEntry> Children { get; set; }

        public override void PrepareNotifyCursorChanges()
        {
            // Only children that are ExpressionContentElement take part, because the cast yields
            // null for the others. Children must be set before this runs, or the foreach throws on
            // a null list.
            foreach (IExpressionElement child in Children)
            {
                (child as ExpressionContentElement)?.PrepareNotifyCursorChanges();
            }
        }
    }
}
