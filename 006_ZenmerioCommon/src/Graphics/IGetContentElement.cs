namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Contract for:
	/// 
	/// Elements that contain one element as their contents (for single-content elements).
	/// 
	/// Contexts that contain one element as their primary content.
	/// </summary>
	public interface IGetContentElement
	{
		/// <summary>
		/// Returns the single content element of this element or context.
		/// </summary>
		IElement GetContentElement();
	}
}
