/*
 * Presents BesselY at one fixed order as a one-argument function under a caller-chosen name. Each
 * call writes the input into the reused complex wrapper Z and calls the inner function's F2 with
 * the stored order, passing the returned wrapper on unchanged.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class BesselYFixedOrder : UnwrappingFunction
    {
        private BesselY _Inner = new BesselY();
        /// <summary>
        /// Shared between calls; each Fz overwrites its payload before the inner function reads it.
        /// </summary>
        private ComplexWrapper Z = new ComplexWrapper(Complex.Zero);
        private DoubleWrapper D { get; set; }
        public string Name { get; set; }

        public BesselYFixedOrder(
            double order,
            string name
        )
        {
            D = Wrappers.Double(order);
            Name = name;
        }

        protected override void Fx(double x)
        {
            Fz(x);
        }

        protected override void Fz(Complex z)
        {
            Z.SetPayload(z);
            var output = _Inner.F2(D, Z);
            _SetResultWrapper(output);
        }

        public override string FunctionName => Name;

        public override string GetParserName()
        {
            return Name;
        }
    }
}
