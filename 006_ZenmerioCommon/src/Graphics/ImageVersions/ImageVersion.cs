/*
 * Describes one stored size of an image as a file path plus its dimensions, and parses those
 * dimensions out of a file name of the form prefix.WIDTHxHEIGHT.ext. ToDebugString shows the short
 * file name when the platform path helper can extract one, while ToString shows only the size.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    public class ImageVersion : ModelObject, IDebugString
    {
        public string File { get; set; }
        public Size Size { get; set; }
        public ImageVersion(string file, Size size)
        {
            File = file;
            Size = size;
        }

        public string ToDebugString()
        {
            var fileName = File;
            var fileShortName = WJOperatingSystem.Current.FileSystem.Path.GetFileName(fileName);
            // Falls back to the full path when the extracted name is empty or blank.
            if(string.IsNullOrWhiteSpace(fileShortName))
            {
                fileShortName = fileName;
            }

            var ret = "ImageVersion " + fileShortName + " " + this.Size.Width + "x" + this.Size.Height;
            return ret;
        }

        public override string ToString()
        {
            var ret = "ImageVersion " + this.Size.Width + "x" + this.Size.Height;
            return ret;
        }

        // example: if fullpath is <rootDir>/MyAlbum/FoodTruck.50x50.png, prefix should be <rootDir>/MyAlbum/FoodTruck
        public static ImageVersion FromPath(string fullPath, string prefix)
        {
            var prefixLength = prefix.Length;
            // The +1 skips the separator after the prefix. For .../FoodTruck.50x50.png with prefix
            // .../FoodTruck, the suffix is 50x50.png, leftover below is 50x50, and 'x' sits at
            // index 2, giving 50 by 50. No period, no 'x', or an 'x' in first place ends at return
            // null.
            var suffix = fullPath.Substring(prefixLength + 1);
            var posFirstPeriod = suffix.IndexOfInvariant(".");
            if (posFirstPeriod == -1)
            {
                var result = "Filename should have an extension " + fullPath;
            }
            else
            {
                var leftover = suffix.Substring(0, posFirstPeriod);
                var posX = leftover.IndexOf('x');
                if (posX == -1 || posX == 0)
                {
                    var result = "Filename should include the size, e.g. foo.100x50.png" + fullPath;
                }
                else
                {
                    int width = (leftover.Substring(0, posX)).TryParse(int.MinValue);
                    int height = (leftover.Substring(posX + 1)).TryParse(int.MinValue);
                    var size = new Size(width, height);
                    return new ImageVersion(fullPath, size);
                }
            }

            return null;
        }
    }
}
