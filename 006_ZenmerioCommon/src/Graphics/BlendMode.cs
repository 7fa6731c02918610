namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// None leaves drawing unblended; Multiply and Screen select those blend modes.
	/// </summary>
	public enum BlendMode
	{
		None,
		Multiply,
		Screen
	}
}
