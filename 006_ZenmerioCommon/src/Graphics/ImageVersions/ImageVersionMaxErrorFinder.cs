/*
 * Scores an image version against a limit computed from the requested size. Versions at or under
 * the limit score their slack below it, and larger ones score a 1,000,000 penalty plus the excess,
 * so among fitting versions the largest scores lowest.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.ImageVersions
{
   

    public class ImageVersionMaxErrorFinder : ImageVersionErrorFinder
    {
        public Func<SizeF, float> MaxGetter { get; set; }
        public Func<ImageVersion, float> ValueGetter { get; set; }
        public ImageVersionMaxErrorFinder(Func<ImageVersion, float> valueGetter, Func<SizeF, float> maxGetter)
        {
            MaxGetter = maxGetter;
            ValueGetter = valueGetter;
        }

        public override float GetError(ImageVersion version, SizeF requestedSize)
        {
            var heightLimit = MaxGetter(requestedSize);
            var versionHeight = ValueGetter(version);

            var overLimitPenalty = 1000000f;
            if (versionHeight > heightLimit)
            {
                // this will only happen if you pass in a maxSize that is smaller than all of the available versions
                return overLimitPenalty + (versionHeight - heightLimit);
            }
            else
            {
                // Example: limit 100 and value 90 give 10.
                return heightLimit - versionHeight;
            }
        }
    }
}
