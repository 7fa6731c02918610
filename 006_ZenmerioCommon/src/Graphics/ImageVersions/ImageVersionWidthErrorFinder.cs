/*
 * Scores an image version by the absolute distance between its width and DesiredWidth, ignoring
 * requestedSize, so larger and smaller versions are treated alike.
 */
using System;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    class ImageVersionWidthErrorFinder : ImageVersionErrorFinder, IDebugString
    {
        public float DesiredWidth { get; set; }
        public ImageVersionWidthErrorFinder(float desiredWidth)
        {
            this.DesiredWidth = desiredWidth;
        }

        public override float GetError(ImageVersion version, System.Drawing.SizeF requestedSize)
        {
            var desired = this.DesiredWidth;
            var actual = version.Size.Width;
            // Desired 200 gives 50 for both width 150 and width 250.
            return Math.Abs(desired - actual);
        }

        public string ToDebugString()
        {
            return "WidthErrorFinder: " + this.DesiredWidth.ToString();
        }
    }
}
