namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native view that can take focus and bring up, or hide, the system keyboard.
	/// </summary>
	public interface IFocusableNativeElement : INativeElement, IHideSystemKeyboard
	{
	}
}
