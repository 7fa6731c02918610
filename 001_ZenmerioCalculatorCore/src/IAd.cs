using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core
{
	/**
	 * An object which may display an ad.
	 */
	public interface IAd
	{
		/// <summary>
		/// Returns FuzzyBool rather than bool, so the answer need not be a plain yes or no.
		/// </summary>
		FuzzyBool WantsAd ();

		float GetAdTopMarginCoefficient ();
	}
}
