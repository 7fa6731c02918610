namespace Zenmerio.Common.Graphics.ListView
{
	/// <summary>
	/// An element that scrolls one content element within itself.
	/// </summary>
	public interface IScrollElement : IElement, IGetContentElement
	{
		IScrollContentElement GetScrollContentElement();
	}
}
