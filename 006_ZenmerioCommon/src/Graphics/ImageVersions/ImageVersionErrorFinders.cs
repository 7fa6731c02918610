using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    public static class ImageVersionErrorFinders
    {
        // convert from points to pixels (this probably won't work on most android devices, where px should be calculated from screen scale and density adjusters
        public static float MapToScreenPixels(float devicePixels)
        {
            // Example: a scale of 2 turns 50 points into 100 pixels.
            return Screen.MainScreen.Scale * devicePixels;
        }

        public static IImageVersionErrorFinder Unimplemented { get; } = new UnimplementedImageVersionErrorFinder();

        // I intentionally ignore the size area for this function
        // the way I see this, we want to display an image that has no EXTRA scaling to it, but just the right amount of
        //  over-scaling so that there's no pixelation
        // this is really a HORIZONTAL ERROR, since heights of images extend vertically and must be cropped
        public static IImageVersionErrorFinder MaxHeight(Func<SizeF, float> maxHeight)
        {
            // Uses the version height as the value; it is capped by the height returned for the
            // requested size.
            return new ImageVersionMaxErrorFinder(version => version.Size.Height, maxHeight);
        }

        // this one is for an ImageVersion inside an ImageBitmap. if we didn't implement this, then the IImageVersionElementErrorFinder interface might be completely pointless
        public static IImageVersionElementErrorFinder ElementMaxHeight(Func<IElement, float> maxHeight)
        {
            return new ImageVersionElementMaxErrorFinder(version => version.Size.Height, maxHeight);
        }

        // in Points
        public static IImageVersionErrorFinder MaxHeight(float maxHeight)
        {
            // The pixel value is computed once here, so later changes of screen scale do not
            // affect this finder.
            var screenHeight = MapToScreenPixels(maxHeight);
            return MaxHeight(e => screenHeight);
        }

        // in Points
        public static IImageVersionErrorFinder MaxWidth(float maxWidth)
        {
            var screenWidth = MapToScreenPixels(maxWidth);
            return new ImageVersionMaxErrorFinder(version => version.Size.Width, e => screenWidth);
        }

        // in Points
        // a little egregiously, we only care about width
        //  The reason for this is that package designers might forget to include 1x versions of then pictures. we should fit the nearest resolution
        public static IImageVersionErrorFinder NearestWidth(float requestedWidth)
        {
            // The nearest width wins whether above or below, so a missing 1x version falls back to
            // the closest other one.
            return new ImageVersionWidthErrorFinder(MapToScreenPixels(requestedWidth));
        }

        // in points
        public static IImageVersionErrorFinder MaxSize(SizeF requestedSize)
        {
            var width = MapToScreenPixels(requestedSize.Width);
            var height = MapToScreenPixels(requestedSize.Height);
            return new ImageVersionMaxSizeErrorFinder(new SizeF(width, height));
        }
    }

    class UnimplementedImageVersionErrorFinder : ImageVersionErrorFinder
    {
        public UnimplementedImageVersionErrorFinder() { }

        public override float GetError(ImageVersion version, SizeF requestedSize)
        {
            // Every version scores the same, so the choice falls to whatever order the caller
            // keeps.
            return 0;
        } 
    }
}
