/*
 * Builds the solver screen's root element with a light gray background and lets callers ask its
 * scrolling child to bring a given y position into view.
 */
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
    partial class PolynomialSolverElement
    {
        /// <summary>
        /// No parent element is passed to the base; only the context is.
        /// </summary>
        public PolynomialSolverElement(PolynomialSolverContext context, int degree) : base(null, context)
        {
            PolynomialElement = new PolynomialAndSolutionElement(this, context, degree);
            SetBackgroundColor(Color.FromArgb(230, 230, 230));
        }
        public PolynomialAndSolutionElement PolynomialElement {get;set;}

        public void SuggestScrollToY(float y)
        {
            var polyAndSolution = PolynomialElement;
            // The 1×1 target sits one unit above y and is clamped at zero: y 10 gives a rectangle
            // at 9, and y 0.5 gives 0.
            var nonnegative = System.Math.Max(0f, y - 1f);
            var caretRect = new RectangleF(0f, nonnegative, 1f, 1f);
            var pos = new ScrollViewScrollPosition(caretRect);
            var model = new ScrollViewScrollModel(pos, true);
            // Only a suggestion is stored on the scrolling child; this method does no scrolling
            // itself.
            polyAndSolution.SuggestedScroll = model;
        }
    }
}
