/*
 * Holds one flag, RoundSmallParts, which picks the complex rounding threshold and is read or
 * written under its own key through a DictionaryOperation.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	internal class ComplexNumberSettings : DictionaryOperationTarget
	{
		public bool RoundSmallParts { get; set; }

		const string RoundSmallPartsKey = "RoundSmallParts";

		public static double GetComplexRoundingThreshhold(bool roundSmallParts)
		{
			// The threshold is 1e-12 when rounding is on and 0 when it is off.
			return roundSmallParts ? 0.000000000001 : 0;
		}
		public double GetComplexRoundingThreshhold()
		{
			return GetComplexRoundingThreshhold(this.RoundSmallParts);
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			RoundSmallParts = op.PerformBool(RoundSmallParts, RoundSmallPartsKey, true);
		}
	}
}
