namespace Zenmerio.Common.Graphics
{
	public interface IScrollerVisibilityChanged
	{
		/// <summary>
		/// Told when a scroll bar around this appears or disappears.
		/// </summary>
		void ScrollerVisibilityChanged();
	}
}
