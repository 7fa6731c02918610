using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Math = System.Math;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Holds one coefficient expression per power of x, ordered from the highest power down to the
    /// constant.
    /// </summary>
    public class PolynomialSolverContext : ExpressionListContext
    {
        public PolynomialSolverContext(IScreenContext parent, int degree)
        {
            Degree = degree;
            AddExpressionsToList();
        }

        public int Degree {get;set;}

        /// <summary>
        /// Only the field at the current index keeps its editing state; updates for any other index
        /// are shown as not editing.
        /// </summary>
        public void UpdateExpression(int i, IGetDisplay<AbstractExpressionUIState> stateGetter)
        {
            var element = GetPolynomialSolverElement();
            var current = CurrentExpressionIndex;
            var state = stateGetter.GetDisplay() as TextExpressionUIState;
            if (i != current)
            { state.Editing = false; }
            element.UpdateExpression(i, state);
        }

        public void AddExpressionsToList()
        {
            var degree = Degree;
            var list = Expressions;

            // A polynomial of degree n has n + 1 coefficients, so the loop runs inclusive of
            // degree.
            for (var i = 0; i <= degree; i++)
            {
                // Copied into a local so each callback keeps its own index rather than the shared
                // loop variable.
                var local = i;
                var etpgps = TokenExpressionGenericPropertyStore.Create(state => UpdateExpression(local, state));
                list.Add(etpgps);
            }
        }

        public void Solve()
        {
            var allRoots = GetAllRoots();
            // Null means some coefficient could not be read or the polynomial is zero; the
            // previous solution is left as it is.
            if (allRoots == null) { return; }
            SortRoots(allRoots);
            var element = GetPolynomialSolverElement();
            element.UpdateSolution(allRoots);
        }

        public override void ChangeActiveFieldTo(int toIndex)
        {
           // Out-of-range targets are clamped to the first or last field, so moving past either
           // end stays put.
           if (toIndex < 0) { toIndex = 0; }
            if (toIndex >= Expressions.Count) { toIndex = Expressions.Count - 1; }
            var fromIndex = CurrentExpressionIndex;
            if (fromIndex != toIndex)
            {
                var element = GetPolynomialSolverElement();
                element.UpdateEditing(fromIndex, false);
                element.UpdateEditing(toIndex, true);
                CurrentExpressionIndex = toIndex;
            }
        }

        /// <summary>
        /// The old solution is cleared and focus returns to the highest-power field at the top of
        /// the scroll view.
        /// </summary>
        public override void ClearAll()
        {
            base.ClearAll();
            var element = GetPolynomialSolverElement();
            element.UpdateSolution(null);
            ChangeActiveFieldTo(0);
            element.SuggestScrollToY(0f);
        }

        public override bool CanHaveAd()
        {
            return true;
        }

        public override float GetAdTopMarginCoefficient()
        {
            return 0.06f;
        }

        protected override IElement CreateElement()
        {
            var degree = Degree;
            var element = new PolynomialSolverElement(this, degree);
            return element;
        }

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.PolynomialSolver;
        }

        public override TitleBarInfo GetTitleBarInfo()
        {
            var degree = Degree;
            var name = PolynomialSolverStrings.PolynomialDegreeName(degree, true);
            var part = " solver";
            var fullStr = name + part;
            // Gives progressively shorter titles, e.g. "Cubic polynomial solver" is absent, but
            // "7th degree polynomial solver", "7th degree solver", "7th degree" are offered for
            // narrower title bars.
            var shorter1 = fullStr.Replace("polynomial ", string.Empty);
            var shorter2 = shorter1.Replace(part, string.Empty);
            var list = new List<string>() { fullStr, shorter1, shorter2 };
            var info = new TitleBarInfo(list);
            return info;
        }

        /// <summary>
        /// Scales every coefficient by the same power of ten so all become integers. For 1.5 and
        /// 0.25, the smallest power is -2, giving 150 and 25.
        /// </summary>
        public PolynomialOverZ GetEnteredPolynomialMultipliedByAPowerOfTen()
        {
            var decimalRepresentatations = new List<BigDecimal>();
            var list = Expressions;
            var last = list.LastOrDefault();
            foreach (var etpgps in list)
            {
                var e = etpgps.Value;
                var isLast = (etpgps == last);
                // The last field is the constant term and is read with a different flag from the
                // others.
                var decimalDisplayValue = e.DecimalDisplayValue(!isLast);
                // Any unreadable coefficient aborts the whole conversion.
                if (decimalDisplayValue == null) { return null; }
                // Inserting at the front reverses the order, so the list runs from the constant
                // term up to the highest power.
                decimalRepresentatations.Insert(0, decimalDisplayValue);
            }
            var count = decimalRepresentatations.Count;
            if (count == 0) { return null;}
            var ints = new List<System.Numerics.BigInteger>();
            var minPOT = int.MaxValue;
            var ten = new System.Numerics.BigInteger(10);
            foreach (var bd in decimalRepresentatations)
            { minPOT = Math.Min(minPOT, bd.PowerOfTen); }
            foreach (var bd in decimalRepresentatations)
            {
                var bdPOT = bd.PowerOfTen;
                var diff = bdPOT - minPOT;
                var N = bd.N;
                // Each coefficient is multiplied by ten once per step its exponent lies above the
                // smallest one.
                for (var i = 0; i < diff; i++)
                { N *= ten; }
                ints.Add(N);
            }
            var poly = new PolynomialOverZ(ints);
            return poly;
        }

        /// <summary>
        /// Returns null when the entered polynomial is missing or zero, since a zero polynomial has
        /// no finite root set.
        /// </summary>
        public List<PolynomialRootOverC> GetAllRoots()
        {
            PolynomialOverZ enteredPolynomial = GetEnteredPolynomialMultipliedByAPowerOfTen();
            if (enteredPolynomial == null || enteredPolynomial.IsZero()) { return null; }
            var roots = new List<PolynomialRootOverC>();
            // The i-th factor holds the roots of multiplicity i + 1, so every root of a factor is
            // tagged with that multiplicity.
            var yunDecomposition = enteredPolynomial.YunDecomposition();
            var d = yunDecomposition.Count;
            for (var i = 0; i < d; i++)
            {
                var n = i + 1; //people count from 1, not 0.
                var factor = yunDecomposition[i];
                var polynomialOverC = PolynomialOverC.FromPolynomialOverZ(factor);
                var rootList = polynomialOverC.GetAllRoots();
                foreach (var decimalRoot in rootList)
                {
                    // Small parts are rounded so near-zero imaginary or real parts from numeric
                    // root finding are not shown as noise.
                    var adjustedDecimalRoot = decimalRoot.RoundSmallPartsForPolynomialCalculations();
                    var root = new PolynomialRootOverC(adjustedDecimalRoot, n);
                    roots.Add(root);
                }
            }
            return roots;
        }

        private void SortRoots(List<PolynomialRootOverC> roots)
        {
            roots.Sort(PolynomialRootOverC.DefaultComparison);
        }

        public PolynomialSolverElement GetPolynomialSolverElement()
        {
            var element = GetContentElement();
            var result = element as PolynomialSolverElement;
            return result;
        }

        public void MonomialWasTapped(int monomialDegree)
        {
           var degree = Degree;
            // Monomials are indexed by power, fields from the highest power down, so degree 3
            // tapped on x^1 selects field 2.
            var theirIndex = degree - monomialDegree;
            ChangeActiveFieldTo(theirIndex);
        }
    }
}
