namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// A title bar or toolbar element shown above or below a screen's content.
	/// </summary>
	public interface IBarElement : IElement
	{
	}
}
