using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Color = System.Drawing.Color;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Lays out the scrolling polynomial and solution above the polynomial keyboard.
    /// </summary>
    public class PolynomialSolverElement : ElementWithOrientationDependentKeyboard
    {
        public PolynomialSolverElement(PolynomialSolverContext context, int degree) : base(context)
        {
            PolynomialElement = new PolynomialAndSolutionElement(context, degree);
            BackgroundColor = Color.FromArgb(230, 230, 230);
        }
        public int Degree
        {
            get
            {
               var pe = PolynomialElement;
                var result = pe.Degree;
                return result;
            }
        }
        public PolynomialAndSolutionElement PolynomialElement {get;set;}

        public override KeyboardGroup WhichKeyboard
        {
            get { return KeyboardGroup.PolynomialInput; }
        }
        
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var result = new List<IElement>();
            result.Add(PolynomialElement);
            var keyboard = Keyboard;
            // Without a keyboard only the polynomial area is returned, and measuring then uses
            // only the first height share.
            if (keyboard == null) { return result;}
            result.Add(keyboard);
            return result;
        }

        public float KeyboardPortraitHeightProportion { get { return 0.4f; } }
        /// <summary>
        /// The two shares sum to one: 60% of the height for the polynomial and 40% for the
        /// keyboard.
        /// </summary>
        public float PolynomialPortraitHeightProportion { get { return 1f - KeyboardPortraitHeightProportion; } }
        public List<float> PortraitChildHeightProportions()
        {
            var keyboardHeight = KeyboardPortraitHeightProportion;
            var polynomialHeight = PolynomialPortraitHeightProportion;
            // Order must match GetDefaultChildren, polynomial first, since heights are paired with
            // children by position.
            var list = new List<float>() {polynomialHeight, keyboardHeight};
            return list;
        }

        public override void MeasureChildren(SizeF available)
        {
            var heightProportions = PortraitChildHeightProportions();
            var myHeight = available.Height;
            var myWidth = available.Width;
            // The height is split into whole pixels in the given proportions.
            var heights = IntAdditions.SplitProportionally((int)myHeight, heightProportions);
            var children = GetDefaultChildren();
            int c = 0;
            foreach (var child in children)
            {
                var height = heights[c];
                var size = new SizeF(myWidth, height);
                child.Measure(size);
                c++;
            }
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var children = GetDefaultChildren();
            var layouts = children.Cast<ILayout>();
            var heightProportions = PortraitChildHeightProportions();
            this.ArrangeChildrenInColumn(layouts, heightProportions);
        }

        public MonomialElement GetMonomialElement(int index)
        {
            var polynomialAndSolutionElement = PolynomialElement;
            var contentElement = polynomialAndSolutionElement.ContentElement;
            var polynomialElement = contentElement.PolynomialElement;
            var monomials = polynomialElement.Monomials;
            // Returns null for an index with no monomial, and the callers below then fail on it.
            var result = monomials.ElementAtOrDefault(index);
            return result;
        }

        public void UpdateExpression(int index, TextExpressionUIState state)
        {
            var element = GetMonomialElement(index);
            element.Update(state, InvalidationTypes.Now);
        }

        public void UpdateEditing(int index, bool editing)
        {
            var element = GetMonomialElement(index);
            element.UpdateEditing(editing);
        }

        public void SuggestScrollToY(float y)
        {
            var polyAndSolution = PolynomialElement;
            // A one-pixel target rectangle is placed just above y, kept at zero or more so a
            // scroll to the top stays in range.
            var nonnegative = System.Math.Max(0f, y - 1f);
            var caretRect = new RectangleF(0f, nonnegative, 1f, 1f);
            var pos = new ListView.ScrollViewScrollPosition(caretRect);
            var model = new ScrollViewScrollModel(pos, true);
            polyAndSolution.SuggestedScroll = model;
        }

        public void SuggestScrollToBottom()
        {
            var polyAndSolution = PolynomialElement;
            var contentElement = polyAndSolution.ContentElement;
            var bottom = contentElement.Arranged.Height;
            SuggestScrollToY(bottom);
        }

        /// <summary>
        /// Passing null clears the solution; the tree is remeasured before scrolling so the new
        /// bottom is known.
        /// </summary>
        public void UpdateSolution(List<PolynomialRootOverC> roots)
        {
            var polyAndSolution = PolynomialElement;
            var solutionNative = polyAndSolution.GetNativeElement();
            var contentElement = polyAndSolution.ContentElement;
            var solutionElement = contentElement.SolutionElement;
            solutionElement.UpdateSolution(roots);
            polyAndSolution.RemeasureTree();
            SuggestScrollToBottom();
            var nativeContentElement = contentElement.GetNativeContainerElement(true);
            nativeContentElement.UpdateLayoutFromModel();
            // The solution view is removed and added again so the native container picks up its
            // new layout.
            nativeContentElement.RemoveNativeChild(solutionElement);
            nativeContentElement.AddNativeChild(solutionElement);
            solutionNative.UpdateLayoutFromModel();
            polyAndSolution.RequestScroll();
        }
    }
}
