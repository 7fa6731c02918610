/*
 * Evaluates the inverse cumulative distribution of the standard normal, so an input of 0.5 gives 0
 * and 0.975 gives about 1.96. Continuity is reported as continuous.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using MathNet.Numerics.Distributions;

    class InverseNormal : UnwrappingFunction
    {
        static Normal _MyNormal { get; set; }

        /// <summary>
        /// Creates the mean-0, standard-deviation-1 distribution on first access and reuses it for
        /// every later call.
        /// </summary>
        static Normal MyNormal
        {
            get
            {
                if (_MyNormal == null)
                {
                    _MyNormal = new Normal(0, 1);
                }

                return _MyNormal;
            }
        }

        protected override void Fx(double x)
        {
            double d = MyNormal.InverseCumulativeDistribution(x);
            _SetResult(d);
        }

        public override string FunctionName => "inverse normal distribution";
        public override string GetParserName() => "InverseNormal";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }

        public override int MinimumNumberOfArguments => 1;
    }
}
