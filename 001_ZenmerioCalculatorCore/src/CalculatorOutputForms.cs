/*
 * Holds the shared output-form instances, built once by the static constructor. MixedNumber is the
 * same object as FractionToMixedNumber. RoundingMixedNumber composes rounding to a fraction with
 * that mixed-number form under its own name.
 */
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core
{
    internal static class CalculatorOutputForms
    {
        public static IWrapperFunction Composed(IWrapperFunction inner, IWrapperFunction outer, string name)
        {
            return new ComposedOutputForm(inner, outer, name);
        }

        static CalculatorOutputForms()
        {
            Init();
        }

        private static void Init()
        {
            Decimal = new ToDecimal();
            Identity = new IdentityOutputForm();
            RoundToFraction = new RoundToFraction();
            String = new StringOutputForm();
            FractionToMixedNumber = new FractionToMixedNumber();
            MixedNumber = FractionToMixedNumber;
            // Relies on RoundToFraction and MixedNumber being assigned above, because the
            // composition receives the values they hold at this moment; moving this line earlier
            // would pass null.
            RoundingMixedNumber = Composed(RoundToFraction, MixedNumber, "RoundToMixedNumber");
        }

        public static IWrapperFunction Decimal { get; private set; }

        public static IWrapperFunction Identity { get; private set; }

        public static IWrapperFunction RoundToFraction { get; private set; }

        public static IWrapperFunction String { get; private set; }

        public static IWrapperFunction FractionToMixedNumber { get; private set; }

        public static IWrapperFunction MixedNumber { get; private set; }

        public static IWrapperFunction RoundingMixedNumber { get; private set; }
    }
}
