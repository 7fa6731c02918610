namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native view that offers the platform's copy and paste for its element.
	/// </summary>
	public interface INativeCopyPasteElement : INativeElement
	{
		/// <summary>
		/// Shows the platform's cut/copy/paste menu pointing at rect, in the element's coordinates.
		/// </summary>
		void ShowCopyPasteMenu(System.Drawing.RectangleF rect);
	}
}
