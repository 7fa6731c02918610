namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native view the user presses, showing a pressable element such as a button.
	/// </summary>
	public interface IPressableNativeElement : INativeElement
	{
	}
}
