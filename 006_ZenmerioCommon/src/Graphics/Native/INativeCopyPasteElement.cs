namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native view that offers the platform's copy and paste for its element.
	/// </summary>
	public interface INativeCopyPasteElement : INativeElement
	{
	}
}
