/*
 * Scores how far an image version's measured value, height as built by
 * ImageVersionErrorFinders.ElementMaxHeight, falls below a limit taken from an element.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.ImageVersions
{
   

    class ImageVersionElementMaxErrorFinder : IImageVersionElementErrorFinder, IDebugString
    {
        public Func<IElement, float> GetMax { get; set; }
        public Func<ImageVersion, float> ValueGetter { get; set; }
        public ImageVersionElementMaxErrorFinder(Func<ImageVersion, float> valueGetter, Func<IElement, float> max)
        {
            ValueGetter = valueGetter;
            this.GetMax = max;
        }

        public float GetError(ImageVersion version, IElement element)
        {
            var versionHeight = ValueGetter(version);
            var heightLimit = GetMax(element);

            // Any version over the limit scores 1,000,000 plus its excess, so fitting versions
            // win: with limit 100, height 80 scores 20 and height 120 scores 1,000,020.
            var overLimitPenalty = 1000000f;
            if (versionHeight > heightLimit)
            {
                return overLimitPenalty + (versionHeight - heightLimit);
            }
            else
            {
                return heightLimit - versionHeight;
            }
        }

        public string ToDebugString()
        {
            Debugging.CommonDebug.IncrementBreakCount();
            // GetMax is evaluated with a null element here.
            var value = GetMax.Invoke(null);
            var ret = "MaxErrorFinder => " + value;
            Debugging.CommonDebug.DecrementBreakCount();
            return ret;
        }
    }
}
