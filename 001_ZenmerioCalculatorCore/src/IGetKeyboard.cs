namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Gives the keyboard element shown for the implementer, or null when there is none.
	/// </summary>
	public interface IGetKeyboard
	{
		KeyboardElement GetKeyboardElement();
	}
}
