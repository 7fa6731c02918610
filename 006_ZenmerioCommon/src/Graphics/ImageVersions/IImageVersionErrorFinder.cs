/*
 * Adds a size-based error measure alongside the element-based one.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.ImageVersions
{
	public interface IImageVersionErrorFinder : IImageVersionElementErrorFinder
	{
		float GetError(ImageVersion version, SizeF requestedSize);
	}
}
