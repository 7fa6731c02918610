/*
 * Periodic waves of one real argument; each reduces x into one period using C#'s % operator, which
 * keeps the sign of x.
 */
using System;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    internal class SawtoothWave : UnwrappingFunction {
        public SawtoothWave() { }

        protected override void Fx( double x ) {
            // Adding 1 and taking % again maps negatives into [0, 1): x = -0.25 gives -0.25, then
            // 0.75.
            double y = ( ( x % 1 ) + 1 ) % 1;
            _SetResult( y );
        }

        public override string FunctionName {
            get { return "Sawtooth Wave"; }
        }

        public override string GetParserName() { return "SawtoothWave"; }

    }

    internal class SquareWave : UnwrappingFunction {

        public SquareWave() { }

        protected override void Fx( double x ) {
            double y = 0;
            // Floor of x % 2 ranges from -2 to 1 and only 0 gives +1, so x = -0.5 yields -1 and x
            // = -1.5 yields +1.
            int mod =  ( (int)Math.Floor( x % 2 ) ) % 2;
            if(  mod == 0 ) {
                y = 1;

            } else {
                y = -1;

            }

            _SetResult( y );
        }

        public override string FunctionName {
            get { return "Square Wave"; }
        }

        public override string GetParserName() { return "SquareWave"; }
    }

    internal class TriangleWave : UnwrappingFunction {

        public TriangleWave() { }

        protected override void Fx( double x ) {
            double e = x % 2;
            double d = ( e + 2 ) % 2;
            // d is in [0, 2), giving 0 at d = 0 and a peak of 1 at d = 1; x = -0.5 gives d = 1.5,
            // so 0.5.
            double f = 1 - Math.Abs( 1 - d );
            _SetResult( f );
        }

        public override string FunctionName {
            get { return "Triangle Wave"; }
        }

        public override string GetParserName() { return "TriangleWave"; }

    }

}
