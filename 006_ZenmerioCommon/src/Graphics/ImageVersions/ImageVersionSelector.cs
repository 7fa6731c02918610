/*
 * Finds the image versions embedded in an assembly under a resource name prefix and picks the one
 * best suited to a target element or size. AllVersions scans manifest resource names for a prefix
 * and keeps the parsed list in a process-wide concurrent dictionary keyed by the prefix only. The
 * SelectImageVersion overloads score each candidate through a caller-supplied error finder and
 * keep the lowest score. ClosestWidthVersionSelector provides a width-based scoring function.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Reflection;

namespace Zenmerio.Common.Graphics.ImageVersions
{
    public static class ImageVersionSelector
    {
        /// <summary>
        /// Cache keyed by the prefix string alone; the assembly is not part of the key.
        /// </summary>
        private static ConcurrentDictionary<string, List<ImageVersion>> _KnownVersions = new ConcurrentDictionary<String, List<ImageVersion>>();

        /// <summary>
        /// Scores a version by the absolute gap between its width and the target. With width 100, a
        /// 120-wide version scores 20 and a 90-wide version scores 10, so the 90-wide one wins
        /// under lowest-error selection.
        /// </summary>
        public static Func<ImageVersion, float> ClosestWidthVersionSelector(float width)
        {
            Func<ImageVersion, float> f = delegate (ImageVersion version)
            {
                return Math.Abs(version.Size.Width - width);
            };
            return f;
        }

        /// <summary>
        /// Linear scan that keeps the strictly lowest error, so among ties the first version in
        /// enumeration order wins. An empty collection returns null, and a version scoring NaN or
        /// float.MaxValue is never chosen.
        /// </summary>
        public static ImageVersion SelectImageVersion(ICollection<ImageVersion> availableVersions,
                                                      IImageVersionElementErrorFinder errorFinder,
                                                      IElement element)
        {
            var count = availableVersions.Count;
            ImageVersion bestVersion = null;
            float bestError = float.MaxValue;

            foreach (ImageVersion version in availableVersions)
            {
                var file = version.File;

                float errorForThisVersion = errorFinder.GetError(version, element);
                if (errorForThisVersion < bestError)
                {
                    bestVersion = version;
                    bestError = errorForThisVersion;
                }
            }

            var path = bestVersion?.File;
            return bestVersion;
        }

        /// <summary>
        /// Same selection rule as the element overload, but each version is scored against a fixed
        /// size.
        /// </summary>
        public static ImageVersion SelectImageVersion(ICollection<ImageVersion> availableVersions,
                                                      IImageVersionErrorFinder errorFinder,
                                                      SizeF size)
        {
            var count = availableVersions.Count;
            ImageVersion bestVersion = null;
            float bestError = float.MaxValue;

            foreach (ImageVersion version in availableVersions)
            {
                var file = version.File;
                
                float errorForThisVersion = errorFinder.GetError(version, size);
                if (errorForThisVersion < bestError)
                {
                    bestVersion = version;
                    bestError = errorForThisVersion;
                }
            }

            return bestVersion;
        }

        public static List<ImageVersion> AllVersions(Assembly assembly, String prefix)
        {
            // An unseen prefix yields null here, which triggers the scan below.
            List<ImageVersion> imageVersions = _KnownVersions.GetValueOrDefault(prefix);

            if (imageVersions is null)
            {
                var manifestEntriesWithPrefix
                    = assembly.ManifestEntriesWithPrefix(prefix + ".");

                int lastPartSeparatorIndex = prefix.Length;

                var versions = new List<ImageVersion>();

                foreach (String manifestEntry in manifestEntriesWithPrefix)
                {
                    // Entries that FromPath cannot turn into a version come back null and are
                    // dropped.
                    ImageVersion v = ImageVersion.FromPath(manifestEntry, prefix);
                    if (v != null)
                        versions.Add(v);
                }

                imageVersions = versions;
                // The list is stored even when empty, so a prefix with no matches is not scanned
                // again. Concurrent first calls may each scan, and the last write stays.
                _KnownVersions[prefix] = versions;
            }

            return imageVersions;
        }

        /// <summary>
        /// Convenience overloads that fetch the versions for the prefix through the cache and then
        /// select among them.
        /// </summary>
        public static ImageVersion SelectImageVersion(Assembly assembly, string prefix, IImageVersionElementErrorFinder errorFinder, IElement element)
        {
            ImageVersion version = ImageVersionSelector.SelectImageVersion(ImageVersionSelector.AllVersions(assembly, prefix), errorFinder, element);
            return version;
        }

        public static ImageVersion SelectImageVersion(Assembly assembly, string prefix, IImageVersionErrorFinder errorFinder, SizeF size)
        {
            ImageVersion version = ImageVersionSelector.SelectImageVersion(ImageVersionSelector.AllVersions(assembly, prefix), errorFinder, size);
            return version;
        }
    }
}
