namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	 * Restricts how user may edit text.
	 */
	public enum TextInputType
	{
		Integer,
		/// <summary>
		/// PositiveInteger is narrower than Integer; Decimal allows fractional values.
		/// </summary>
		PositiveInteger,
		Decimal,
		Text,
	}
}
