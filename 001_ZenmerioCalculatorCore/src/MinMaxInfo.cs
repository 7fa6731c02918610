using Zenmerio.Calculator.Core.Expressions.User;
using System;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Describes a local maximum or a local minimum of an equation
    /// as determined by some numerical procedure.  
    /// 
    /// <para>
    /// The procedure may be determining a maximum or minimum where
    /// the target is defined (as in finding a minimum of a real valued
    /// function) or a maximum or minimum where the
    /// target is undefined (as in finding the supremum or infimum
    /// of a pole of a complex function).
    /// </para>
    /// </summary>
    internal class MinMaxInfo
    {
        public bool IsMin { get; set; }

        /// <summary>
        /// Position of the extremum found.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// If null, then the <see cref="X"/> could be finite.  Otherwise,
        /// it is exact.
        /// 
        /// <para>
        /// For the x value where the numerical procedure is finding
        /// a supremum or infimum of a function which is undefined
        /// at <c>x</c>,the value may need to be smaller in magnitude
        /// for the supremum, or greater in magnitude for the infimum.
        /// </para>
        /// </summary>
        public double? XBadBelow { get; set; }

        /// <summary>
        /// If null, then the <see cref="X"/> could be finite.  Otherwise,
        /// it is exact.
        /// 
        /// <para>
        /// For the x value where the numerical procedure is finding
        /// a supremum or infimum of a function which is undefined
        /// at <c>x</c>,the value may need to be smaller in magnitude
        /// for the supremum, or greater in magnitude for the infimum.
        /// </para>
        /// </summary>
        public double? XBadAbove { get; set; }

        public UserEquation Equation { get; set; }

        public Func<double, double> Function { get; set; }

        /// <summary>
        /// Stores every argument as given; nulls are allowed for the bounds.
        /// </summary>
        public MinMaxInfo
        (
            double x,
            double? xBadBelow,
            double? xBadAbove,
            bool isMin,
            UserEquation equation,
            Func<double, double> function
        )
        {
            this.X = x;
            this.XBadBelow = xBadBelow;
            this.XBadAbove = xBadAbove;
            this.IsMin = isMin;
            this.Equation = equation;
            this.Function = function;
        }
    }
}
