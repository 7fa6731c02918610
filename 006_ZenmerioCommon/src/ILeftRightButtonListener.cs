namespace Zenmerio.Common
{
	/// <summary>
	/// Receives presses of both the left and the right button.
	/// </summary>
	public interface ILeftRightButtonListener : ILeftButtonListener, IRightButtonListener
	{
	}
}
