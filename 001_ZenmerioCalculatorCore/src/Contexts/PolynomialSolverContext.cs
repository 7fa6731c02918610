/*
 * Turns the coefficient fields of a polynomial of a chosen degree into the polynomial's complex
 * roots and shows them on the solver element. New sets Degree and then creates one field per
 * coefficient, ordered from the highest power down, so field k holds the coefficient of
 * x^(Degree-k). Solve reads the fields into exact fractions and scales them to integers. It then
 * splits the result with a Yun decomposition, solves each factor over the complex numbers and
 * sorts the roots with their multiplicities. The current field index drives both keyboard focus
 * and which field is drawn as editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Commands;

namespace Zenmerio.Calculator.Core.Contexts
{
    partial class PolynomialSolverContext : ExpressionListOwningContext, ISolveContext
    {
        /// <summary>
        /// Only the field at CurrentExpressionIndex keeps Editing set; every other field's state is
        /// forced to non-editing before it reaches the element.
        /// </summary>
        public void UpdateExpression(Int32 i, IGetDisplay<IExpressionUIState> stateGetter)
        {
            PolynomialSolverElement element = GetPolynomialSolverElement();
            int strikethroughIndex = CurrentExpressionIndex;
            TextExpressionUIState state = stateGetter.GetDisplay() as TextExpressionUIState;
            if (i != strikethroughIndex)
            {
                state.Editing = false;
            }
            element.UpdateExpression(i, state);
        }

        public void AddExpressionsToList()
        {
            var degree = Degree;
            var exprs = Expressions;
            // Creates Degree+1 fields, one per coefficient from x^Degree down to the constant
            // term.
            for (Int32 i = 0; i <= degree; i++)
            {
                // The copy gives each callback its own index, because a C# for loop shares one i
                // across iterations. Without it, every callback would see Degree+1 once the loop
                // ends.
                Int32 j = i;
                var store = TokenExpressionGenericPropertyStores.Default(state => UpdateExpression(j, state), this);
                exprs.Add(store);
            }
        }

        public static PolynomialSolverContext New(IGetWindowModel getStore, Int32 degree)
        {
            // The constructor is protected, so New is the way to get a usable context.
            var ans = new PolynomialSolverContext(getStore);
            ans.Initialize(degree);
            return ans;
        }

        protected void Initialize(Int32 degree)
        {
            base.Initialize();
            // Degree must be set before AddExpressionsToList, which reads it to decide how many
            // fields to add.
            this.Degree = degree;
            AddExpressionsToList();
        }

        protected PolynomialSolverContext(IGetWindowModel window) : base(window)
        {

        }

        public void Solve(Boolean updateUI)
        {
            var roots = GetAllRoots();
            if (roots != null)
            {
                // A null result means the input was unusable or zero; the UI is then left as it
                // was.
                SortRoots(roots);
                if (updateUI)
                {
                    GetPolynomialSolverElement().UpdateSolution(roots);
                }
            }
        }

        public override void ChangeActiveFieldTo(Int32 toIndex, Boolean really, Boolean updateUI)
        {
            // Boundscheck the 𝐽'ump.
            if (toIndex < 0)
            {
                toIndex = 0;
            }
            if (toIndex >= Expressions.Count)
            {
                toIndex = Expressions.Count - 1;
            }

            var index = CurrentExpressionIndex;
            if (index != toIndex)
            {
                var element = GetPolynomialSolverElement();
                // really moves the index, while updateUI only redraws the old and new fields.
                // Either can happen without the other.
                if (really)
                {
                    CurrentExpressionIndex = toIndex;
                }
                if (updateUI)
                {
                    element.UpdateEditing(index, false);
                    element.UpdateEditing(toIndex, true);
                }
            }
        }

        public override void ClearAll()
        {
            // Clears the fields first, then removes the shown roots, scrolls to the top and puts
            // focus on the highest-degree field.
            base.ClearAll();
            var el = GetPolynomialSolverElement();
            el.UpdateSolution(null);
            el.SuggestScrollToY(0);
            ChangeActiveFieldTo(0, true, true);
        }

        public override BarPositioningStrategy GetAdPositioningStrategy()
        {
            return BarPositioningStrategies.OppositeTabBarFixedMobileOnly();
        }

        public override Single GetAdTopMarginCoefficient()
        {
            return 0.06f;
        }

        protected override IElement CreateElement()
        {
            var degree = Degree;
            return new PolynomialSolverElement(null, this, degree);
        }

        public override TitleBarInfo GetTitleBarInfo(Boolean tryHard)
        {
            // Builds three titles from longest to shortest. If the name were "cubic polynomial",
            // they would be "cubic polynomial solver", "cubic solver" and "cubic".
            var baseName = PolynomialNames.PolynomialDegreeName(Degree, true);
            var suffix = " solver";
            var fullTitle = baseName + suffix;
            var abridged = fullTitle.Replace("polynomial ", "");
            var veryShort = abridged.Replace(suffix, "");
            return TitleBarInfos.FromTitles(new List<String> { fullTitle, abridged, veryShort });
        }

        protected override String GetEnterKeypressHelpText()
        {
            return "Solve";
        }

        public PolynomialOverZ GetEnteredPolynomialMultipliedByAPowerOfTen()
        {
            var listOfFractions = new List<FractionWrapper>();
            FractionWrapper fa;
            var exprs = Expressions;
            var last = exprs.LastOrDefault();
            foreach (var expr in exprs)
            {
                // A bare minus in any field but the constant term counts as -1, so an entry like
                // "-x²" needs no digit. In the last field it is evaluated like any other text.
                if (expr != last && expr.Value.DigitText == "-")
                {
                    fa = new FractionWrapper(-1, 1);
                }
                else
                {
                    var wrap = expr.Value.Evaluate(this, null, null, null);
                    fa = wrap.ToFractionWrapper(WrapperConversionType.Default);
                    if (fa == null)
                    {
                        // Values that are not exact fractions go through a double and a big
                        // decimal to become an exact fraction.
                        var da = wrap.ToDoubleWrapper(WrapperConversionType.Default);
                        if (da == null)
                        {
                            return null;
                        }
                        // NaN and the infinities have no decimal: the polynomial is null, as above.
                        var decimalValue = da.GetPayload().ToBigDecimal();
                        if (decimalValue == null)
                        {
                            return null;
                        }
                        fa = new FractionWrapper(decimalValue.ToBigFraction());
                    }
                }
                if (fa == null)
                {
                    return null;
                }
                // Inserting at the front reverses the order, so the constant term ends up first
                // and index k holds the coefficient of x^k.
                listOfFractions.Insert(0, fa);
            }

            if (listOfFractions.Count == 0)
            {
                return null;
            }

            // Multiply all the coefficients by the LCD of the denominators
            BigIntegerWrapper lcd = new BigIntegerWrapper(1);
            foreach (var a in listOfFractions)
            {
                // Takes the least common multiple of all denominators. For 1/2, 2/3 and 5 it goes
                // 1 → 2 → 6 → 6.
                lcd = IIntegerLikeRingAdditions.LCM(lcd, a.GetPayload().Denominator);
            }
            var newNumberList = new List<BigInteger>();
            foreach (var a in listOfFractions)
            {
                var frac = a.GetPayload();
                // The denominator divides lcd, so the division is exact and rounding never
                // applies. For the example, 1/2, 2/3 and 5 become 3, 4 and 30. Scaling all
                // coefficients by one number keeps the roots.
                BigIntegerWrapper x = frac.Numerator.Times(lcd).DivideRoundUp(frac.Denominator);
                newNumberList.Add(x.GetPayload());
            }

            return new PolynomialOverZ(newNumberList);
        }

        //returns an empty list if the polynomial has no roots
        public List<PolynomialRootOverC> GetAllRoots()
        {
            var entered = GetEnteredPolynomialMultipliedByAPowerOfTen();
            // Returns null, not an empty list, when the input cannot be read or every coefficient
            // is zero.
            if (entered == null || entered.IsZero())
            {
                return null;
            }

            var listOfRoots = new List<PolynomialRootOverC>();

            // Take its Yun decomposition; the factor at position k has multiplicity k.

            Int32 i = 1;
            var theFactors = entered.YunDecomposition();
            var n = theFactors.Count;
            // x indexes the factors and i carries the matching multiplicity x+1.
            for (Int32 x = 0; x < n; x++, i++)
            {
                var a = theFactors[x];
                var lowestDegree = a.LowestExponentWithNonzeroCoefficient;
                PolynomialOverZ factorToSolve;
                // Adjust a to the factor which has non-zero constant term
                if (lowestDegree > 0)
                {
                    // Divides out the largest power of x in the factor. That power stands for a
                    // root at zero with multiplicity i times its exponent; for example, a factor x
                    // at position 3 gives zero with multiplicity 3.
                    var b = PolynomialOverZ.Monomial(1, lowestDegree);
                    factorToSolve = a.DivideEvenly(b);
                    var root = new PolynomialRootOverC(new Complex(), i * lowestDegree);
                    listOfRoots.Add(root);
                }
                else
                {
                    factorToSolve = a;
                }

                var convertedPoly = PolynomialOverC.FromPolynomialOverZ(factorToSolve);
                var roots = convertedPoly.GetAllRoots();
                foreach (var complexRoot in roots)
                {
                    // Each root is rounded with RoundSmallPartsForPolynomialCalculations before
                    // being tagged with the factor's multiplicity.
                    var su = complexRoot.RoundSmallPartsForPolynomialCalculations();
                    var rootWithMultiplicity = new PolynomialRootOverC(su, i);
                    listOfRoots.Add(rootWithMultiplicity);
                }
            }

            return listOfRoots;
        }

        private void SortRoots(List<PolynomialRootOverC> roots)
        {
            // Sorts in place, so the caller's list is reordered.
            roots.Sort(PolynomialRootOverC.DefaultComparison);
        }

        public PolynomialSolverElement GetPolynomialSolverElement()
        {
            var element = GetContentElement();
            // Null when the content element is not a polynomial solver element.
            return element as PolynomialSolverElement;
        }

        public void MonomialWasTapped(Int32 monomialDegree)
        {
            // Fields run from the highest power down. With Degree 3, tapping the x¹ monomial
            // selects field 2.
            var index = Degree - monomialDegree;
            ChangeActiveFieldTo(index, true, true);
        }

        public override IGenericCommand GetEnterKeypressCommand()
        {
            return CalculatorCommands.Solve();
        }
    }
}
