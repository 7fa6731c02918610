namespace Zenmerio.Common.Graphics.ImageVersions
{
	/// <summary>
	/// A version retriever that is not necessarily specific to a size, but rather to an element whose context defines a size of display 
	/// 
	/// </summary>
	public interface IImageVersionElementErrorFinder
	{
		/// <summary>
		/// Lower error means a better match between the image version and the element's display
		/// size.
		/// </summary>
		float GetError(ImageVersion version, IElement element);
	}
}
