namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// An element told when the tree below it is updated.
	/// </summary>
	public interface IHandleDescendantTreeUpdateElement : IElement, IHandleDescendantTreeUpdate
	{
	}
}
