namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	 * Landscape or portrait (Phone and tablet are a different measurement)
	 */
	public enum DeviceDisplayMode
	{
		Portrait,
		Landscape,
		/// <summary>
		/// NoMode is used when neither portrait nor landscape applies.
		/// </summary>
		NoMode
	}
}
