/*
 * Rejects a version wider or taller than MaxSize with float.MaxValue and otherwise scores the
 * summed slack in both dimensions, ignoring requestedSize.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    public class ImageVersionMaxSizeErrorFinder : ImageVersionErrorFinder
    {
        public SizeF MaxSize { get; set; }
        public ImageVersionMaxSizeErrorFinder(SizeF maxSize)
        {
            MaxSize = maxSize;
        }

        public override float GetError(ImageVersion version, SizeF requestedSize)
        {
            var versionSize = (SizeF)version.Size;
            var maxSize = MaxSize;
            if (versionSize.Width > maxSize.Width || versionSize.Height > maxSize.Height)
            {
                return float.MaxValue;
            }
            else
            {
                // Example: MaxSize 100x50 and version 80x40 give 20 + 10 = 30.
                return maxSize.Width + maxSize.Height - versionSize.Width - versionSize.Height;
            }
        }
    }
}
