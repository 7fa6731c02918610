/*
 * Builds one child element per state in a list and lays them out as a vertical column. The
 * constructor creates the children through the element factory and keeps a single spaced column
 * strategy for measuring and arranging. Before each use, that strategy gets fresh alignments from
 * the style sheet. CanUpdate checks that a new list state still matches the children position by
 * position. CopyPasteBounds joins the arranged rectangles of the children that have copy text.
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
    public  class ExpressionColumnElement: ExpressionListElement<IExpressionElement>
    {
                    /// <summary>
                    /// Reports NaN as the minimum ascent and descent instead of a value taken from
                    /// the children, unlike the row element.
                    /// </summary>
                    public override float GetMinAscent()
            {
                return float.NaN;
            }

            public override float GetMinDescent()
            {
                return float.NaN;
            }

        public ExpressionColumnElement(IElement parent, ExpressionUIStateList list, ICurrentExpressionContext context)
            : base(parent, list, null, context)

        {

            // The strategy object is created once here and reused, and GetMeasureArrangeStrategy
            // changes it in place.
            this.MeasureArrangeStrategy = FamilyMeasureStrategiesN.SpacedAskingColumn();
            List<IExpressionElement> newList = new List<IExpressionElement>();
            // Children are built in the same order as list.Children, so child i matches state i,
            // and CanUpdate and PrepareUpdate pair them by that index.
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
                    // A different count means the column cannot be updated in place. With equal
                    // counts, each child must accept the state at its own index, and the first
                    // refusal ends the loop with false.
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

        /// <summary>
        /// The column strategy set in the constructor and used for measuring and arranging.
        /// </summary>
        MeasureFamilyColumn MeasureArrangeStrategy { get; set; }

        IMeasureFamilyN GetMeasureArrangeStrategy()
        {
            // Returns the same stored strategy after writing the current style-sheet alignments
            // into it, so a style change takes effect on the next measure or arrange.
            MeasureFamilyColumn ToReturn = MeasureArrangeStrategy;
            ToReturn.ChildHorizontalAlignment = this.GetHorizontalAlignmentViaSS();
            ToReturn.ContentVerticalAlignment = this.GetVerticalAlignmentViaSS();
            return ToReturn;
        }

        // subordinate to MeasureSelf
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            return GetMeasureArrangeStrategy().DoUnadjustedMeasureSelfAfterMeasuringChildren(this, internalAvailable);
        }

        // subordinate to ArrangeChildren
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            GetMeasureArrangeStrategy().UnadjustedArrangeChildren(internalSize, this, GetDefaultChildren());
        }

        public override RectangleF CopyPasteBounds()
        {
            // Starting from NaN lets the NaN-aware union take the first included child's rectangle
            // as it is. If no child has copy text, the result stays NaN.
            RectangleF result=RectangleFAdditions.NaN;
            {
                List<IExpressionElement> children = this.Children;
                if (children.IsEmptyEnumerable())
                {
                    // An empty column uses its own bounds instead.
                    result = this.Bounds();
                }
                else
                {
                    foreach (IExpressionElement child in children)
                    {
                        // Skips children whose copy text is null or empty. For example, children
                        // arranged at (0,0,10,5) and (0,6,10,5), both with text, give (0,0,10,11).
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
