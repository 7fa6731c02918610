namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// An element that redraws for its descendants when they are invalidated.
	/// </summary>
	public interface IHandleDescendantInvalidateElement : IElement, IHandleDescendantInvalidate
	{
	}
}
