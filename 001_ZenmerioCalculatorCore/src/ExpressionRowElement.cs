/*
 * Builds one child element per state in a list and lays them out as a row. Measuring the children,
 * measuring itself and arranging all go through a strategy that is built again from the current
 * list state on each call. Its minimum ascent and descent come from helpers applied to this
 * element. CanUpdate accepts a new list state only when every child accepts the state at its own
 * index. CopyPasteBounds joins the arranged rectangles of the children that have copy text.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.MeasureFamily;
using Zenmerio.Common.Graphics.Native;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using static System.Linq.Expressions.Expression;

namespace Zenmerio.Calculator.Core
{
    public  partial class ExpressionRowElement: ExpressionListElement<IExpressionElement>
    {

        public override float GetMinAscent()
        {
            // Uses GetMaxMinAscent on this row, where the column instead reports NaN.
            return this.GetMaxMinAscent();
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            // Unlike the column, measuring the children is handed to the strategy here as well.
            this.GetMeasureArrangeStrategy().MeasureChildren(this, internalAvailable);
        }
        public override float GetMinDescent()
        {
            return this.GetMaxMinDescent();
        }

        public ExpressionRowElement(IElement parent, ExpressionUIStateList list, ICurrentExpressionContext context)
            : base(parent, list, null, context)

        {

            List<IExpressionElement> newList = new List<IExpressionElement>();
            // Children are created in state order, so index i of Children matches index i of
            // list.Children, and the update checks depend on that.
            foreach (IExpressionUIState state in list.Children)
            {
                ExpressionContentElement child = AbstractExpressionElementFactory.CreateExpressionContentElement(this, state, context);
                newList.Add(child);
            }
            Children = newList;

        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            return Children;
        }



        public override bool CanUpdate(IExpressionUIState state)
        {
            bool result = false;
            if (state.IsList)
            {
                ExpressionUIStateList listState = state as ExpressionUIStateList;
                List<IExpressionUIState> currentChildStates = listState.Children;
                if (listState != null)
                {
                    List<IExpressionElement> myChildren = Children;
                    // Equal counts are required before comparing children. Then any child that
                    // refuses its state at the same index makes the result false and ends the
                    // loop.
                    if (myChildren.Count == currentChildStates.Count)
                    {
                        result = true;
                        for (int i = 0; i < myChildren.Count; i++)
                        {
                            IExpressionUIState myChildState = currentChildStates[i];
                            if (!myChildren[i].CanUpdate(myChildState))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        IMeasureFamilyN GetMeasureArrangeStrategy()
        {
            // A new strategy is asked for on every call, built from the current ExpressionUIState
            // cast to a list state. A state that is not a list is passed on as null.
            return FamilyMeasureStrategiesN.ExpressionRowForUIState(ExpressionUIState as ExpressionUIStateList);
        }

        // subordinate to MeasureSelf
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            return GetMeasureArrangeStrategy().DoUnadjustedMeasureSelfAfterMeasuringChildren(this, internalAvailable);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            // Arranges the same children that DoGetDefaultChildren returns.
            GetMeasureArrangeStrategy().UnadjustedArrangeChildren(internalSize, this, GetDefaultChildren());
        }



        public override RectangleF CopyPasteBounds()
        {
            // NaN at the start lets the NaN-aware union take the first included rectangle as it
            // is. If no child has copy text, NaN is returned.
            RectangleF result=RectangleFAdditions.NaN;
            {
                List<IExpressionElement> children = this.Children;
                if (children.IsEmptyEnumerable())
                {
                    // With no children, the row's own bounds stand in for the copy area.
                    result = this.Bounds();
                }
                else
                {
                    foreach (IExpressionElement child in children)
                    {
                        // Only children with non-empty copy text count. For example, rectangles
                        // (0,0,10,5) and (12,0,8,5) give (0,0,20,5).
                        if(!string.IsNullOrEmpty(child.GetExpressionUIState().CopyText()))
                        {
                            RectangleF childCopyPasteBounds = child.GetArranged();
                            result = RectangleFAdditions.UnionNanAware(result, childCopyPasteBounds);
                        }
                    }
                }
           }
            return result;

        }

    }
}
