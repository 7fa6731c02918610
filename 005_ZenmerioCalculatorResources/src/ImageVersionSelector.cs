/*
 * Scores image versions with pluggable error finders and picks the version with the lowest score
 * among those embedded in an assembly under a name prefix. AllVersions lists the manifest entries
 * that start with the prefix and a dot, parses each one through ImageVersion.FromPath, and caches
 * the list per prefix in a static dictionary, so the assembly is scanned only on the first request
 * for that prefix.
 */
using Zenmerio.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Splat;

namespace Zenmerio.Calculator.Resources
{
	public interface IImageVersionErrorFinder
	{
		float GetError(ImageVersion version);
	}


	public class UnimplementedImageVersionErrorFinder : IImageVersionErrorFinder
	{
		public float GetError(ImageVersion version)
		{
			throw new NotImplementedException();
		}
	}

	public class ImageVersionWidthErrorFinder : IImageVersionErrorFinder
	{

		public ImageVersionWidthErrorFinder(float desiredWidth)
		{
			DesiredWidth = desiredWidth;
		}

		public float DesiredWidth {get;set;}
		public float GetError(ImageVersion version)
		{
			var widthError = DesiredWidth;
			var localVersion = version.Size.Width;
			var error = Math.Abs(widthError - localVersion);
			return error;
			
			
		}
	}

	public class ImageVersionMaxHeightErrorFinder : IImageVersionErrorFinder
	{
		public ImageVersionMaxHeightErrorFinder(float maxHeight)
		{
			MaxHeight = maxHeight;
		}

		public float MaxHeight { get; set; }
		public float GetError(ImageVersion version)
		{
			float versionHeight = version.Size.Height;
			var maxHeight = MaxHeight;
			// Taller versions get a million added to their score. With maxHeight 100, a version 90
			// high scores 10 and one 110 high scores 1000010, so any version that fits beats any
			// version that overshoots.
			var overshootErrorConstant = 1000000f;
			var overShots = versionHeight > maxHeight;
			if (overShots)
			{
				return overshootErrorConstant + versionHeight - maxHeight;
			}
			else
			{
				return maxHeight - versionHeight;
			}
		}
	}

	public static class ImageVersionSelector
	{


		/// <summary>
		/// Keyed by prefix only; AllVersions builds each list once and reuses it afterwards.
		/// </summary>
		private static Dictionary<string, List<ImageVersion>> _KnownVersions =
			new Dictionary<string, List<ImageVersion>>();

		public static Func<ImageVersion, float> ClosestWidthVersionSelector(float width)
		{
			return (version) =>
			{
				return Math.Abs(version.Size.Width - width);
			};
		}


		public static ImageVersion SelectImageVersion(ICollection<ImageVersion> availableVersions, IImageVersionErrorFinder errorFinder)
		{
			ImageVersion answer = null;

			// The strict less-than keeps the first of equal scores, and an empty collection
			// returns null.
			var satisfactionLevel = float.MaxValue;
			foreach (var version in availableVersions)
			{
				var error = errorFinder.GetError(version);
				if (error < satisfactionLevel)
				{
					answer = version;
					satisfactionLevel = error;
				}
			}

			return answer;
		}


		public static List<ImageVersion> AllVersions(Assembly assembly, string prefix)
		{

			//from the assembly, get all the files with this prefix.

			//for each...
			//convert it to an image version
			//add the result to the results

			var answer = _KnownVersions.GetValueOrDefault(prefix);
			if (answer == null)
			{
				
				var versionStrings = assembly.ManifestEntriesWithPrefix(prefix + ".");
				answer = new List<ImageVersion>();
				foreach (var entryName in versionStrings)
				{

					var version = ImageVersion.FromPath(entryName, prefix);
					// Entries without an extension or a WIDTHxHEIGHT part are skipped.
					if (version == null)
						continue;
					answer.Add(version);
				}
				// Empty lists are cached too, so a prefix with no matches is not scanned again.
				_KnownVersions[prefix] = answer;
			}

			
			return answer;

		}

		public static ImageVersion SelectImageVersion(Assembly assembly, string prefix, IImageVersionErrorFinder errorFinder)
		{


			var allVerisons = AllVersions(assembly, prefix);
			var answer = SelectImageVersion(allVerisons, errorFinder);



			return answer;
		}


	
	}

}
