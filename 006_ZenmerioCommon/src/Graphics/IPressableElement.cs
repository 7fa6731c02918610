namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// An element the user can press, such as a button.
	/// </summary>
	public interface IPressableElement : IElement, IPressable
	{
	}
}
