using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// Lays out the tappable monomials of a polynomial in rows, with a "+" between neighbours and
	/// "=0" after the last one.
	/// </summary>
	public class PolynomialElement : Element
	{
		public PolynomialElement(
			PolynomialSolverContext context,
			int degree)
		{
			this.Degree = degree;
			// Monomials run from the highest degree down to zero, so degree n gives n+1 monomials,
			// n plus signs, and Monomials[0] is the leading term.
			CreateMonomials(context, degree);
			CreatePlusSigns(degree);
			CreateEqualsZeroElement();
			this.BackgroundColor = Color.FromArgb(217, 217, 217);
		}

		public int Degree { get; set; }

		public void CreatePlusSigns(int degree)
		{
			List<TextElement> plusSigns = new List<TextElement>();
			PlusSigns = plusSigns;
            var font = PCLFonts.PolynomialSolverFont;
			for (var i = 0; i < degree; i++)
			{
				var sign = new TextElement("+", font);
				sign.VerticalAlignment = Common.VerticalAlignmentEnum.Center;
				plusSigns.Add(sign);
			}
		}

		public void CreateEqualsZeroElement()
		{
            var font = PCLFonts.PolynomialSolverFont;
			var text = new TextElement("=0", font);
			text.VerticalAlignment = Common.VerticalAlignmentEnum.Center;
			this.EqualsZeroElement = text;
		}

		/// <summary>
		/// Passes a tap on to the solver context if it is still alive; once the context has been
		/// collected the tap is ignored.
		/// </summary>
		public void MonomialWasTapped(int degree)
		{
			var contextRef = ContextReference;
			var context = contextRef.TryGetTarget();
			context?.MonomialWasTapped(degree);
		}

		public WeakReference<PolynomialSolverContext> ContextReference { get; set; }

		public void CreateMonomials(PolynomialSolverContext context, int degree)
		{
			// Held weakly so that this element, whose tap actions capture it, does not keep the
			// context alive.
			ContextReference = new WeakReference<PolynomialSolverContext>(context);

            var createdMonomials = new List<MonomialElement>();

			for(var i = degree; i >= 0; i--)
            {
                // The third argument is true only for the leading, highest-degree monomial.
                var createdMonomial = new MonomialElement(context, i, i == degree);
                // Copies the loop variable so each tap action reports its own degree.
                var localCopy = i;
                createdMonomial.SetButtonPressAction(() => this.MonomialWasTapped(localCopy));
                createdMonomials.Add(createdMonomial);
            }

            Monomials = createdMonomials;
		}

        public List<MonomialElement> Monomials { get; set; }

		public List<TextElement> PlusSigns { get; set; }

        public TextElement EqualsZeroElement { get; set; }

        /// <summary>
        /// Children are ordered as monomials, then plus signs, then "=0".
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
		{
            var monomials = this.Monomials;
            var plusSigns = this.PlusSigns;

            var ret = new List<IElement>(monomials);

            foreach(var sign in plusSigns)
            {
                ret.Add(sign);
            }

            var equalsZeroElement = this.EqualsZeroElement;

            ret.Add(equalsZeroElement);

            return ret;
		}

        /// <summary>
        /// The leading monomial stands in for all of them when sizing, so every monomial is treated
        /// as having its width and height.
        /// </summary>
        private MonomialElement MonomialForSizing
        {
            get
            {
                var monomials = Monomials;
                if (monomials.Count == 0)
                {
                    CommonDebug.ShouldNeverHappenBreakpoint();
                    return null;
                }
                else
                {
                    return monomials[0];
                }
            }
        }

        /// <summary>
        /// The gap between monomials is twice the expression font size; plus signs are centred
        /// inside this gap.
        /// </summary>
        private float GetMonomialMargin()
        {
            var monomialForSizing = MonomialForSizing;
            if (monomialForSizing == null)
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                return 0;
            }
            else
            {
                var expressionFontSize = monomialForSizing.GetExpressionFontSize();

                return 2 * expressionFontSize;
            }
        }

        private float GetMonomialWidth()
        {
            var monomialForSizing = MonomialForSizing;
            if (monomialForSizing == null)
            {
                return 0;
            }
            else
            {
                return monomialForSizing.Measured.Width;
            }
        }

        /// <summary>
        /// Example: width 40 and gap 10 give a step of 50, and 4 monomials need 10+4*50=210. At
        /// width 180 this gives (180-10)/50=3.4, so 3 per line. At width 90 it gives 1.6, so the
        /// leading gap is dropped and 90/50=1.8 gives 1.
        /// </summary>
        public int GetMonomialsPerLine(float myWidth)
        {
            var sep = GetMonomialMargin();
            var width = GetMonomialWidth();
            var toAdd = width + sep;

            var monomialCount = this.Monomials.Count;
            var allowedWidthForAll = sep + monomialCount * toAdd;

            if (allowedWidthForAll <= myWidth)
            {
                return monomialCount;
            }
            else 
            {
                var perLine = (myWidth - sep) / toAdd;
                // If there's not room for at least two, pack them tightly.
                if (perLine < 2)
                {
                    perLine = myWidth / toAdd;
                }
                return (int)perLine;
            }
        }

        public float GetMonomialHeight()
        {
            var monomialForSizing = MonomialForSizing;
            if (monomialForSizing == null)
            {
                return 0;
            }
            else
            {
                return monomialForSizing.Measured.Height;
            }
        }

        public float GetSpacingBetweenLines()
        {
            var monomialHeight = GetMonomialHeight();
            // Lines are separated by 40% of a monomial's height, rounded.
            var lineSep = 0.4f * monomialHeight;
            var asFloat = lineSep.RoundToFloat();

            return asFloat;
        }

        public int GetNumberOfLines(float myWidth)
        {
            var monomialCount = Monomials.Count;
            if (monomialCount == 0)
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                return 0;
            }
            var monomialsPerLine = GetMonomialsPerLine(myWidth);
            // Ceiling division: 5 monomials at 2 per line take 3 lines.
            var lines = (monomialCount + monomialsPerLine - 1) / monomialsPerLine;
            return lines;
        }

        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var myWidth = internalAvailable.Width;
            var lineCount = GetNumberOfLines(myWidth);

            var monomialHeight = GetMonomialHeight();
            var lineSep = GetSpacingBetweenLines();
            // Each line has one gap above it, and there is one more gap below the last line. For
            // example, 3 lines of height 20 with a gap of 8 give 8+28*3=92.
            var toAdd = lineSep + (lineSep + monomialHeight) * lineCount;

            var ret = new SizeL(myWidth, toAdd);

            return ret;

        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var monomials = Monomials;
            var monomialCount = monomials.Count;

            var myWidth = assigned.Width;
            var monomialWidth = GetMonomialWidth();
            var margin = GetMonomialMargin();
            var toAdd = monomialWidth + margin;

            var monomialsPerLine = GetMonomialsPerLine(myWidth);
            // A row's width leaves out the trailing gap. The row is centred, then shifted right by
            // 35% of the gap.
            var totalWidthToArrange = toAdd * monomialsPerLine - margin;
            var x0 = margin * 0.35f;
            var actualX0 = ((myWidth - totalWidthToArrange) / 2 + x0).RoundToFloat();


            var monomialHeight = GetMonomialHeight();
            var lineYSep = GetSpacingBetweenLines();

            var y0 = lineYSep;
            var toAddY = lineYSep + monomialHeight;

            var index = 0;
            var plusSigns = this.PlusSigns;

            foreach(var monomial in monomials)
            {
                // index % perLine gives the column and index / perLine gives the line.
                var monomialRow = index % monomialsPerLine;
                var monomialLine = index / monomialsPerLine;

                var x = actualX0 + toAdd * monomialRow;
                var y = y0 + toAddY * monomialLine;

                var measuredMonomial = monomial.Measured;

                var monomialRect = new RectangleF(x, y, measuredMonomial.Width, measuredMonomial.Height);

                monomial.Arrange(monomialRect);

                // Sign i-1 belongs in front of monomial i and is centred in the gap to its left,
                // even when that monomial starts a new line.
                if (index > 0)
                {
                    var sign = plusSigns[index - 1];

                    var signSize = sign.Measured;

                    var signWidth = signSize.Width;
                    // The sign takes the monomial's height so that vertical centring matches the
                    // monomial.
                    var signHeight = monomialHeight;

                    var signX = x - margin / 2;
                    var signActualX = (signX - signWidth / 2).RoundToFloat();
                    var signY = y;

                    var signRect = new RectangleF(signActualX, signY, signWidth, signHeight);

                    sign.Arrange(signRect);
                }

                index += 1;
            }

            var equalsZeroElement = EqualsZeroElement;

            RectangleF equalsZeroRect;
            if (monomials.Count > 0)
            {
                // "=0" is placed right after the last monomial on the same line, with no gap.
                var lastArranged = monomials.Last().Arranged;
                var lastX = lastArranged.Right;
                var afterLastWidth = 0f;
                var lastSepX = lastX + afterLastWidth;
                var yLast = lastArranged.Y;
                var lastHeight = lastArranged.Height;

                equalsZeroRect = new RectangleF(lastSepX, yLast, equalsZeroElement.Measured.Width, lastHeight);
            }
            else
            {
                equalsZeroRect = new RectangleF();
            }

            equalsZeroElement.Arrange(equalsZeroRect);
           
        }

        /// <summary>
        /// An out-of-range index is ignored.
        /// </summary>
        public void UpdateExpression(int index, TextExpressionUIState state)
        {
            var monomials = Monomials;
            var monomial = monomials.ElementAtOrDefault(index);
            if(monomial == null)
            {
                return;
            }

            var invalidationType = InvalidationTypes.Now;
            monomial.Update(state, invalidationType);
        }
    }
}
