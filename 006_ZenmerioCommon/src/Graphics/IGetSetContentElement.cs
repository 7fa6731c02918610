namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// This interface simply combines getting and setting the content element
	/// </summary>
	public interface IGetSetContentElement : IGetContentElement
	{
		/// <summary>
		/// Replaces the single content element.
		/// </summary>
		void SetContentElement(IElement content);
	}
}
