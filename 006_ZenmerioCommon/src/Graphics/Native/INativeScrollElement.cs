namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native scroll view showing a scroll element, which can say how far it is scrolled.
	/// </summary>
	public interface INativeScrollElement : INativeElement, IGetNativeScrollOffset
	{
	}
}
