/*
 * Holds an image path and the ResourceProvider to load it from. Both are set by the constructor
 * and remain writable.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    /// <summary>
    /// Describes how/where to *load* an image. 
    /// </summary>
    public class ImageLoadSource
    {
        public string Path { get; set; }
        public ResourceProvider ResourceProvider { get; set; }

        public ImageLoadSource(string path, ResourceProvider provider)
        {
            Path = path;
            ResourceProvider = provider; 
        }
    }
}
