/*
 * Turns button suffixes into image resource names through a table read once from the
 * SuffixToButton.txt resource. Each table value holds an image name before its first underscore
 * and a pressed-image name after it, and AddFileExtension takes the file extension from that same
 * value. GetColorSuffix and GetButtonName split a file text at its last two and last three
 * characters.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Resources;
using System.Collections.Generic;
using System.IO;

namespace Zenmerio.Calculator.Core.Keyboard
{
	internal static class ButtonUtility
	{

        
        /// <summary>
        /// Null until the first read of NameAndSuffixFauxResource; from then on the same dictionary
        /// serves every lookup.
        /// </summary>
        private static Dictionary<string, string> _NameAndSuffixFauxResource;
        private static Dictionary<string, string> NameAndSuffixFauxResource
        {
            get
            {
                if(_NameAndSuffixFauxResource == null)
                {
                    _NameAndSuffixFauxResource = ResourceProviderAdditions.StringFromFile(CalculatorResourceProvider.Provider, "ResourceUtilities.SuffixToButton.txt", true, true)
                        .FromSpaceAndLinebreakDelimitedString();
                }
                return _NameAndSuffixFauxResource;
            }
        }


		/// <summary>
		/// A two-character suffix is looked up with the indexer, which throws KeyNotFoundException
		/// when it is absent; any other length is used as it stands. Path.GetExtension returns the
		/// part from the last dot, or an empty string when there is no dot.
		/// </summary>
		public static string AddFileExtension(string suffix)
		{
			if (suffix.Length == 2)
			{

                var imageAndBackgroundNames = NameAndSuffixFauxResource[suffix];
                return Path.GetExtension("Resources\\KeyboardLayouts\\Images" + imageAndBackgroundNames);
            }

            return Path.GetExtension("Resources\\KeyboardLayouts\\Images" + suffix);
		}

		/// <summary>
		/// Example: "abcxy" gives "xy"; input shorter than two characters throws.
		/// </summary>
		public static string GetColorSuffix(string fileText)
		{
			var chars = fileText.ToCharArray();
			int extensionStart = chars.Length - 1;
			int colorStart = chars.Length - 2;

			return chars[colorStart].ToString() + chars[extensionStart].ToString();
		}

		/// <summary>
		/// Drops the last three characters, so "abcdefg" gives "key_abcd"; fewer than three
		/// characters makes Substring throw.
		/// </summary>
		public static string GetButtonName(string fileText)
		{
			int removeCount = fileText.Length - 3;

			return "key_" + fileText.Substring(0, removeCount);
		}

		/// <summary>
		/// Returns null for an unknown suffix instead of throwing, which both image-name methods
		/// test for.
		/// </summary>
		private static string GetImageAndBackgroundNames(string suffix)
		{
            return NameAndSuffixFauxResource.GetValueOrDefault(suffix);
		}

		/// <summary>
		/// Example: a table value "foo_bar" with no dot gives "KeyboardLayouts.Images.foo"; an
		/// unknown suffix gives an empty string.
		/// </summary>
		public static string GetImageName(string suffix)
		{
			string imageAndBackgroundNames = GetImageAndBackgroundNames(suffix);
			string imageName = "";
			if (imageAndBackgroundNames != null)
			{
                int indexOfUnderscore = imageAndBackgroundNames.IndexOfInvariant("_");
                if (indexOfUnderscore == -1)
                {
                    imageName = imageAndBackgroundNames;
				}
				else
				{
					imageName = imageAndBackgroundNames.Substring(0, indexOfUnderscore);
				}
				
				imageName = "KeyboardLayouts.Images." + imageName + AddFileExtension(suffix);
			}
			
			return imageName;
		}

		/// <summary>
		/// Unlike GetImageName, this returns null both for an unknown suffix and for a value
		/// without an underscore; "foo_bar" gives "KeyboardLayouts.PressedImages.bar".
		/// </summary>
		public static string GetPressedImageName(string suffix)
		{
			string imageAndBackgroundNames = GetImageAndBackgroundNames(suffix);
            string pressedImageName = null;
			if (imageAndBackgroundNames != null)
			{
                int indexOfUnderscore = imageAndBackgroundNames.IndexOfInvariant("_");
				if (indexOfUnderscore != -1)
				{
					string pressedBackgroundName = imageAndBackgroundNames.Substring(indexOfUnderscore + 1);
					pressedImageName = "KeyboardLayouts.PressedImages." + pressedBackgroundName + AddFileExtension(suffix);
				}
			}
			
			return pressedImageName;
		}
	}
}
