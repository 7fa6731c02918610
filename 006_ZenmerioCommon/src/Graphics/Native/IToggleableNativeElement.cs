namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native switch or check box showing a toggle element.
	/// </summary>
	public interface IToggleableNativeElement : INativeElement
	{
		bool GetOn();
	}
}
