/*
 * Computes the trace of a matrix given as a list: the list is converted to a complex MathNet
 * matrix, and the sum of its diagonal is returned.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using MathNet.Numerics.LinearAlgebra;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    internal class Trace : UnwrappingFunction {

        public Trace() { }

        protected override void Fl( ListWrapper list ) {
            // Null from the conversion means the list is not a valid matrix, which gives the
            // invalid-matrix error.
            var m = list.ToMathNetComplexMatrix( true );
            if( m == null ) {
                _SetInvalidMatrixError( list );

            } else {
                var d = m.Trace();
                _SetResult( d );
            }
        }

        public override string FunctionName { get { return "trace"; } }

        public override string GetParserName() { return "Trace"; }

        public override string GetVerb() {
            return "find the trace";
        }

        public override string GetConjunction() { return "of"; }

        public override int MinimumNumberOfArguments { get { return 1; } }
    }

}
