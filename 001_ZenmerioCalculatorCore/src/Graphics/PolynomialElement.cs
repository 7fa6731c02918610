/*
 * Lays out a polynomial of a given degree as a grid of monomial elements, from the highest power
 * down to the constant, with a plus sign in each gap and a trailing "=0". The constructor builds
 * all children once. Measuring and arranging both size every cell from the first monomial and a
 * margin of twice its expression font size, then wrap the terms into as many lines as needed.
 * Tapping a monomial passes its exponent to the solver context, which is held by a weak reference,
 * so a tap after that context is collected does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics
{
    partial class PolynomialElement : Element
    {
        /// <summary>
        /// CreateMonomials must run before the other steps because it stores ContextReference and
        /// fills Monomials, which the sizing helpers read.
        /// </summary>
        public PolynomialElement(IElement parent, PolynomialSolverContext context, int degree)
            : base(parent)
        {
            Degree = degree;
            CreateMonomials(context, degree);
            // This adds degree plus signs for degree+1 monomials, so plus sign k-1 sits in the gap
            // before monomial k.
            CreatePlusSigns(degree);
            CreateEqualsZeroElement();
            SetBackgroundColor(Color.FromArgb(217, 217, 217));
        }

        public void CreatePlusSigns(int degree) {
            var plusSigns = new List<TextElement>();

            this.PlusSigns = plusSigns;
            var sign = "+";
            var font = CalculatorFonts.PolynomialSolverFont(float.NaN);

            for (int i = 0; i < degree; i++) {
                var plus = new TextElement(this, sign, font);
                plus.VerticalAlignment = VerticalAlignmentEnum.Center;
                plusSigns.Add(plus);
            }
        }

        public void CreateEqualsZeroElement() {
            var zero = "=0";
            var font = CalculatorFonts.PolynomialSolverFont(float.NaN);
            var equalsZero = new TextElement(this, zero, font);
            equalsZero.VerticalAlignment = VerticalAlignmentEnum.Center;
            this.EqualsZeroElement = equalsZero;
        }

        /// <summary>
        /// The degree here is the tapped monomial's exponent, captured when it was created, not
        /// this polynomial's degree.
        /// </summary>
        public void MonomialWasTapped(int degree) {
            var context = this.ContextReference.TryGetTarget();
            context?.MonomialWasTapped(degree);
        }

        public void CreateMonomials(PolynomialSolverContext context, int degree)
        {
            this.ContextReference = new WeakReference<PolynomialSolverContext>(context);

            var monomials = new List<MonomialElement>();
            // The loop counts down, so Monomials[0] is the highest-power term and the last entry
            // is the constant. For degree 2 the exponents are 2, 1, 0.
            for (int i = degree; i >= 0 ; i--)
            {
                var monomial = new MonomialElement(this, context, i, isDegreeTerm: i == degree);

                // The for-loop variable is shared across iterations, so without this copy every
                // tap action would see the loop's final value of -1.
                int capturedIndex = i;
                monomial.SetSinglePressAction(() => this.MonomialWasTapped(capturedIndex));

                monomials.Add(monomial);
            }

            Monomials = monomials;
        }

        /// <summary>
        /// Children are listed as all monomials, then all plus signs, then "=0".
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var children = new List<IElement>(Monomials);

            foreach (var plus in this.PlusSigns) {
                children.Add(plus);
            }

            var equalsZero = this.EqualsZeroElement;
            children.Add(equalsZero);

            return children;
        }

        /// <summary>
        /// Every sizing helper reads the first monomial, so all cells get its width, height and
        /// font-based margin. It returns null only when the list is empty.
        /// </summary>
        private MonomialElement MonomialForSizing {
            get {
                var monomials = Monomials;
                if (monomials.Count == 0)
                {
                    CommonDebug.ShouldNeverHappenBreakpoint();
                    return null;
                }

                var firstMonomial = monomials[0];
                return firstMonomial;
            }
        }

        private float GetMonomialMargin() {
            var monomialForSizing = MonomialForSizing;
            if (monomialForSizing == null)
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                return 0;
            }

            var fontSize = monomialForSizing.GetExpressionFontSize();
            // For example, an expression font size of 12 gives a margin of 24.
            var result = 2f * fontSize;
            return result;
        }

        private float GetMonomialWidth() {
            var monomialForSizing = MonomialForSizing;
            if (monomialForSizing == null)
            {
                return 0;
            }

            var available = monomialForSizing.Measured.Width;
            return available;
        }

        /// <summary>
        /// The fit test counts one leading margin plus one stride per monomial. For width 100 and
        /// margin 20 the stride is 120, and 4 monomials need 500: a width of 500 fits all 4, 400
        /// gives 3 ((400-20)/120 = 3.16), 250 gives 2 via the fallback, and 100 gives 1 via the
        /// clamp.
        /// </summary>
        public int GetMonomialsPerLine(float myWidth) {
            var margin = GetMonomialMargin();
            var width = GetMonomialWidth();
            var stride = width + margin;

            var monomials = this.Monomials;
            var monomialCount = monomials.Count;
            var monomialsPerLine = 0;
            if (margin + monomialCount * stride <= myWidth) {
                monomialsPerLine = monomialCount;
            } else {
                var perLineDouble = (myWidth - margin) / stride;
                // When fewer than two fit with the leading margin, the count is recomputed without
                // it. For width 250, (250-20)/120 = 1.9 becomes 250/120 = 2.08, which is 2.
                if (perLineDouble < 2)
                    perLineDouble = myWidth / stride;

                monomialsPerLine = (int)perLineDouble;
            }

            // Keeping at least one per line guards the divisions in GetNumberOfLines and
            // UnadjustedArrangeChildren against zero.
            if (monomialsPerLine < 1)
                monomialsPerLine = 1;

            return monomialsPerLine;
        }

        public float GetMonomialHeight() {
            var monomialForSizing = MonomialForSizing;
            if (monomialForSizing == null)
            {
                return 0;
            }

            var available = monomialForSizing.Measured.Height;
            return available;
        }

        public float GetSpacingBetweenLines() {
            var monomialHeight = GetMonomialHeight();
            // The spacing is 40% of the monomial height, rounded. A height of 30 gives 12.
            var spacing = monomialHeight * 0.4f;
            var result = spacing.RoundToFloat();
            return result;
        }

        public int GetNumberOfLines(float myWidth) {
            var monomials = this.Monomials;
            var monomialCount = monomials.Count;
            if (monomialCount == 0) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                return 0;
            } else {
                var monomialsPerLine    = GetMonomialsPerLine(myWidth);
                // This is ceiling division. With 5 monomials at 2 per line, (5+2-1)/2 = 3 lines.
                var linesDivRoundedUp   = (monomialCount + monomialsPerLine - 1) / monomialsPerLine;
                var result              = linesDivRoundedUp;
                return result;
            }
        }

        /// <summary>
        /// The height counts one spacing above every line plus one at the bottom. With 2 lines,
        /// line height 30 and spacing 12, that is 12 + (30+12)*2 = 96. The width takes all that is
        /// offered.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var myWidth = internalAvailable.Width;

            var lines  = GetNumberOfLines(myWidth);
            var lineHeight = GetMonomialHeight();
            var spacing = GetSpacingBetweenLines();
            var height = spacing + (lineHeight + spacing) * lines;

            var result = new SizeF(myWidth, height);
            return result;
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var monomials = this.Monomials;
            var monomialCount = monomials.Count;

            var myWidth = assigned.Width;
            var width = GetMonomialWidth();
            var margin = GetMonomialMargin();
            var stride = width + margin;
            var monomialsPerLine = GetMonomialsPerLine(myWidth);
            // The row width drops the trailing margin after the last cell.
            var totalForAllMonomialsPerLine = stride * monomialsPerLine - margin;
            var monomialsPerLineLeftMargin = margin * 0.35f;
            // The row is centred, then nudged right by 35% of the margin. For width 400, stride
            // 120, 3 per line and margin 20: (400-340)/2 + 7 = 37.
            var placedMonomialLeftMargin   = ((myWidth - totalForAllMonomialsPerLine) / 2f + monomialsPerLineLeftMargin).RoundToFloat();

            var lineHeight = GetMonomialHeight();
            var spacing = this.GetSpacingBetweenLines();
            var lineHeightPlusSpacing = spacing + lineHeight;

            var monomialIndex = 0;
            var plusSigns = this.PlusSigns;
            foreach (var monomialToDraw in monomials)
            {
                // Despite its name, this is the column within the line, and lineIndex is the row.
                var monomialLine = monomialIndex % monomialsPerLine;
                var lineIndex = monomialIndex / monomialsPerLine;

                var x = placedMonomialLeftMargin + stride * monomialLine;
                var y = spacing + lineHeightPlusSpacing * lineIndex;

                var monomialSizeRequest = monomialToDraw.Measured;
                var monomialSize = new RectangleF(x, y, monomialSizeRequest.Width, monomialSizeRequest.Height);
                monomialToDraw.Arrange(monomialSize);

                // draw the plus signs before the monomial
                if (monomialIndex > 0)
                {
                    // Each plus sign is centred on the middle of the margin gap before its
                    // monomial. A monomial that starts a wrapped line still gets its sign, drawn
                    // in the left margin.
                    var plusSign = plusSigns[monomialIndex - 1];
                    var plusSizeRequest = plusSign.Measured;
                    var plusWidth = plusSizeRequest.Width;
                    // The sign spans the full line height and is then centred vertically through
                    // its VerticalAlignment.
                    var plusHeight = lineHeight;
                    var plusX = (x - margin / 2 - plusWidth / 2f).RoundToFloat();
                    var plusY = y;
                    var plusSize = new RectangleF(plusX, plusY, plusWidth, plusHeight);
                    plusSign.Arrange(plusSize);
                }

                ++monomialIndex;
            }

            var equalsZero = EqualsZeroElement;
            // With no monomials, "=0" is arranged into an empty rectangle.
            var equalsZeroSize = new RectangleF();

            if (monomials.Count > 0) {
                // "=0" sits flush against the right edge of the last monomial, on that monomial's
                // line and at its height, whatever width remains.
                var lastMonomialArranged = monomials.Last().Arranged;
                var equalsZeroStartX = lastMonomialArranged.Right;
                var equalsZeroStartY = lastMonomialArranged.Y;
                var extraSpace = 0f;
                var equalsZeroX = (equalsZeroStartX + extraSpace);
                var equalsZeroY = (equalsZeroStartY);
                var equalsZeroHeight = lastMonomialArranged.Height;
                var equalsZeroWidth = equalsZero.Measured.Width;
                equalsZeroSize = new RectangleF(equalsZeroX, equalsZeroY, equalsZeroWidth, equalsZeroHeight);
            }
            equalsZero.Arrange(equalsZeroSize);

        }

        /// <summary>
        /// The index is a position in Monomials, where 0 is the highest power. An out-of-range
        /// index is ignored.
        /// </summary>
        public void UpdateExpression(int index, TextExpressionUIState state) {
            var monomial = this.Monomials.ElementAtOrDefault(index);
            if (monomial != null) {
                var invalidationTime = InvalidationTimes.Now;
                monomial.Update(state, invalidationTime);
            }
        }
    }
}
