/*
 * Stores the degree, then creates the monomial elements from the solver context, the plus signs
 * for that degree and the equals-zero text element. It then sets a light grey background.
 */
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
	partial class PolynomialElement
	{
		public PolynomialElement(
			PolynomialSolverContext context,
			int degree)
			: base(null)
		{
			// Degree is set before the Create calls run, so it is already in place while they run.
			this.Degree = degree;
			CreateMonomials(context, degree);
			CreatePlusSigns(degree);
			CreateEqualsZeroElement();
			this.SetBackgroundColor(Color.FromArgb(217, 217, 217));
		}

		public int Degree { get; set; }

		/// <summary>
		/// A weak reference does not keep the solver context alive after all strong references to
		/// it are gone.
		/// </summary>
		public WeakReference<PolynomialSolverContext> ContextReference { get; set; }

        public List<MonomialElement> Monomials { get; set; }

		public List<TextElement> PlusSigns { get; set; }

        public TextElement EqualsZeroElement { get; set; }
    }
}
