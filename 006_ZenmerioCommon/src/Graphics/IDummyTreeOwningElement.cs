namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// An element that draws a tree of elements it owns but does not show as children.
	/// </summary>
	public interface IDummyTreeOwningElement : IElement
	{
		IElement DummyContent { get; }
	}
}
