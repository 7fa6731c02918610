namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// An element whose content can scroll within it.
	/// </summary>
	public interface IScrollableElement
	{
	}
}
