namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// None leaves drawing unblended; the others select those blend modes where the platform has them.
	/// </summary>
	public enum BlendMode
	{
		None,
		Multiply,
		Screen,
		SourceAtop,
		Xor
	}
}
