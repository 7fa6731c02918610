namespace Zenmerio.Common
{
	/// <summary>
	/// A title bar whose title the user can edit.
	/// </summary>
	public interface IEditableTitleBarInfo : ITitleBarInfo, IEditableTitle
	{
	}
}
