/*
 * Builds the polynomial solver screen by stacking a combined polynomial-and-solution view over an
 * optional keyboard. In portrait proportions these take 60% and 40% of the height. It forwards
 * expression and editing changes to monomials by index. When new roots arrive it rebuilds the
 * solution list, remeasures, scrolls toward the bottom and forces the native layer to lay the
 * changed tree out again.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics
{
    partial class PolynomialSolverElement : ElementWithOrientationDependentKeyboard
    {
        public int Degree => this.PolynomialElement.Degree;

        public PolynomialSolverElement(IElement parent, PolynomialSolverContext context, int degree)
            : base(parent, context)
        {
            this.PolynomialElement = new PolynomialAndSolutionElement(this, context, degree);

            SetBackgroundColor(Color.FromArgb(230, 230, 230));

        }

        public override Keyboard.KeyboardGroup WhichKeyboard => Core.Keyboard.KeyboardGroups.PolynomialInput;

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var children = new List<IElement>();

            children.Add(PolynomialElement);

            var keyboard = this.Keyboard;
            if (keyboard != null) {
                children.Add(keyboard);
            }
            
            return children;
        }

        /// <summary>
        /// Together with the next property this gives a 0.6 and 0.4 split, polynomial first.
        /// </summary>
        public float KeyboardPortraitHeightProportion => 0.4f;

        public float PolynomialPortraitHeightProportion => 1f - KeyboardPortraitHeightProportion;

        public List<float> PortraitChildHeightProportions() {
            return new List<float>() { PolynomialPortraitHeightProportion, KeyboardPortraitHeightProportion };
        }

        public override void MeasureChildren(SizeF available)
        {
            var heightProportions = PortraitChildHeightProportions();

            var height = available.Height;
            var width = available.Width;

            // The height is truncated to an integer before being split, so each child gets a
            // whole-pixel height.
            var heights = IntAdditions.SplitProportionally((int)height, heightProportions);

            int index = 0;
            // Children and heights share an index, polynomial first, so when there is no keyboard
            // only the first height is used.
            foreach (var child in this.GetDefaultChildren()) {
                var height2 = heights[index];
                var available2 = new SizeF(width, height2);
                child.Measure(available2);
                index++;
            }
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var children = GetDefaultChildren();
            var heightProportions = PortraitChildHeightProportions();
            this.ArrangeChildrenInColumn(children, heightProportions);
        }

        public MonomialElement GetMonomialElement(int index) {
            // The index is a position in the polynomial's Monomials, and the result is null when
            // it is out of range.
            var monomial = PolynomialElement.ContentElement.PolynomialElement.Monomials.ElementAtOrDefault(index);
            return monomial;
        }

        public void UpdateExpression(int index, TextExpressionUIState state)
        {
            var monomial = GetMonomialElement(index);
            var invalidationTime = InvalidationTimes.Now;
            // Unlike PolynomialElement.UpdateExpression, this has no null check, so the index must
            // be valid.
            monomial.Update(state, invalidationTime);
        }

        public void UpdateEditing(int index, bool editing) {
            GetMonomialElement(index).UpdateEditing(editing);
        }

        public void SuggestScrollToBottom()
        {
            // The scroll target is the content's arranged height, which is its bottom.
            var contentArranged = this.PolynomialElement.ContentElement.Arranged.Height;
            SuggestScrollToY(contentArranged);
        }

        public void UpdateSolution(List<PolynomialRootOverC> roots)
        {
            var polynomialElementWithSolution = this.PolynomialElement;
            var polynomialNative = polynomialElementWithSolution.GetNativeElement();

            var polynomialAndSolutionContentElement = polynomialElementWithSolution.ContentElement;
            var solutionElement = polynomialAndSolutionContentElement.SolutionElement;

            // The solution list is rebuilt before the remeasure so that the new lines are
            // measured.
            solutionElement.UpdateSolution(roots);

            // This remeasures the whole combined view, because the solution's height changes the
            // content height that the scroll below reads.
            polynomialElementWithSolution.RemeasureTree();

            this.SuggestScrollToBottom();

            //
            // we have to fool the native layout engine into knowing that the entire tree needs to be relaid
            // since the native one measures, but doesn't relayout, native objects. :/
            //
            {
                var polynomialNativeParent = polynomialAndSolutionContentElement.GetNativeContainerElement(ErrorHandling.Exception);
                polynomialNativeParent.UpdateLayoutFromModel();
                polynomialNativeParent.RemoveNativeChild(solutionElement);
                polynomialNativeParent.AddNativeChild(solutionElement);
            }
            
            // The outer native element is updated last, after its inner container has been updated
            // and the solution re-added.
            polynomialNative.UpdateLayoutFromModel();
            polynomialElementWithSolution.RequestScroll();
        }
    }
}
