/*
 * Base for scoring an image version: subclasses score it against a requested size, and the element
 * overload scores it against the element's internal arranged size.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    public abstract class ImageVersionErrorFinder : IImageVersionErrorFinder, IImageVersionElementErrorFinder
    {
        public abstract float GetError(ImageVersion version, SizeF requestedSize); 

        public float GetError(ImageVersion version, IElement element)
        {
            var size = element.InternalArrangedSize(); 
            return GetError(version, size); 
        }
    }


}
