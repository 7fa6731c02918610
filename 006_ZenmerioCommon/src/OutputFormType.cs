using System;

namespace Zenmerio.Common
{
	/// <summary>
	/// Forms in which a number can be shown.
	/// </summary>
	public enum OutputFormType
	{
		Decimal,
		Fraction,
		MixedNumber,
		String,
		DegreesMinutesSeconds
	}
}
