namespace Zenmerio.Common
{
	/// <summary>
	/// A screen context's state as saved for undo and redo.
	/// </summary>
	public interface IContextState
	{
	}
}
