/*
 * Scores image versions against a maximum height; lower scores are better. requestedSize is not
 * used.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.ImageVersions
{
	internal class ImageVersionMaxHeightErrorFinder : ImageVersionErrorFinder
	{
		public ImageVersionMaxHeightErrorFinder(float maxHeight)
		{
			this.MaxHeight = maxHeight;
		}

		public float MaxHeight
		{
			get;
			set;
		}

		public override float GetError(ImageVersion version, SizeF requestedSize)
		{
			float idealHeight = version.Size.Height;
			float maxHeight = this.MaxHeight;
			float error = 1000000; // Huge error to prefer a height within range
			// With MaxHeight 100, a version 90 high scores 10 and one 110 high scores 1000010, so
			// any version within range beats every version over it.
			if (idealHeight > maxHeight) return error + idealHeight - maxHeight;
			return maxHeight - idealHeight;
		}
	}
}
