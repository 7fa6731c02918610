using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Represents a polynomial in one variable where the coefficients
    /// can be of any type.  The index of the coefficient corresponds
    /// to the power of the exponent of the coefficient's place.
    /// </summary>
    public abstract class Polynomial<primitive>
    {
        /// <summary>
        /// Index k holds the coefficient of x^k. For example, [1, 0, 3] is 1 + 3x².
        /// </summary>
        protected List<primitive> Coefficients { get; set; }

        /// <summary>
        /// Override this function to get an instance of the zero
        /// element for the <typeparamref name="primitive"/> type.
        /// </summary>
        public abstract primitive GetZero();

        /// <summary>
        /// The list is kept by reference and trimmed in place, so trailing zeros in the caller's
        /// list are removed too. RemoveLeadingZeroes calls the abstract GetZero during
        /// construction.
        /// </summary>
        public Polynomial(List<primitive> coefficients)
        {
            this.Coefficients = coefficients;

            RemoveLeadingZeroes();
        }

        public IEnumerable<primitive> GetCoefficients()
        {
            return Coefficients;
        }

        public virtual bool IsZero(primitive p)
        {
            return AnyType.DoesEqual(p, GetZero());
        }

        /// <summary>
        /// For example, [0, 0, 5] gives 2. Returns -1 for a polynomial with no nonzero
        /// coefficients.
        /// </summary>
        public int LowestExponentWithNonzeroCoefficient
        {
            get
            {
                var coefficients = this.Coefficients;

                int exponent = 0;
                foreach (var coeff in coefficients)
                {
                    if (!IsZero(coeff))
                    {
                        return exponent;
                    }

                    exponent++;
                }

                return -1;
            }
        }

        /// <summary>
        /// Removes zero coefficients from the high-power end, because those are the leading terms.
        /// A zero polynomial ends up with an empty list.
        /// </summary>
        public void RemoveLeadingZeroes()
        {
            List<primitive> coefficients = this.Coefficients;

            while (coefficients.Count > 0)
            {
                primitive p = coefficients.Last();

                if (!IsZero(p))
                {
                    break;
                }

                coefficients.RemoveAt(coefficients.Count - 1);
            }
        }

        public int Degree
        {
            get
            {
                int nCoefficients = this.Coefficients.Count;

                // Degree is 0 both for a nonzero constant and for the zero polynomial with no
                // coefficients.
                return (nCoefficients == 0) ? 0 : (nCoefficients - 1);
            }
        }
    }
}
