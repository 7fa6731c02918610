/*
 * Parses an embedded resource name of the form prefix.WIDTHxHEIGHT.ext into an ImageVersion that
 * holds the full name and the pixel size; names that do not fit that form return null.
 */
using Zenmerio.Common.Debugging;
using System;
using System.Drawing;

namespace Zenmerio.Calculator.Resources
{
	/// <summary>
	/// Represents a version of an image for a particular size.
	/// </summary>
	public class ImageVersion : DebugObject
	{

		public ImageVersion(string file, Size size)
		{
			File = file;
			Size = size;
		}

		public string File {get;set;}
		public Size Size {get;set;}

		public static ImageVersion FromPath(string fullPath, string prefix)
		{
			int excludeChars = prefix.Length;
			// Skips the prefix and the dot after it: with prefix Img.Key and path
			// Img.Key.100x50.png, withExtension is 100x50.png and filenameOnly is 100x50, which
			// gives width 100 and height 50.
			string withExtension = fullPath.Substring(excludeChars + 1);
			int files = withExtension.IndexOf(".");
			if (files == -1)
			{
				string error = "Filename should have an extension " + fullPath;
			}
			else
			{
				String filenameOnly = withExtension.Substring(0, files);
				int dimensionsSeparator = filenameOnly.IndexOf("x");
				// A leading x would leave an empty width, so that case is rejected as well.
				if ((dimensionsSeparator == -1) || (dimensionsSeparator == 0))
				{
					string error = "Filename should include the size, e.g. foo.100x50.png" + fullPath;
				}
				else
				{
					//Good. We have the name seperated form the dimensions
					string widthString = filenameOnly.Substring(0, dimensionsSeparator);
					int width = Convert.ToInt32(widthString);


					string heightString = filenameOnly.Substring(dimensionsSeparator + 1);
					int height = Convert.ToInt32(heightString);

					var size = new Size(width, height);

					var answer = new ImageVersion(fullPath, size);
					return answer;




				}
			}
			return null;

		}


	}
}
