using System;

namespace Zenmerio.Common
{
    public static class Urls
    {
        public const string FileUrlPrefix = "file:///";

        public const string FileUrlPrefixNotRooted = "file://";

        public static Uri FileFromPath(string path)
        {
            return new Uri(FileUrlPrefixNotRooted + path);
        }

        /// <summary>
        /// Returns a virtual file path that contains a string version of a random GUID.
        /// </summary>
        public static Uri RandomUri()
        {
            string guidString = "";
            Guid g = Guid.NewGuid();
            guidString = g.ToString();
            // Each call yields a distinct URI in the custom random scheme.
            return new Uri("random:" + guidString);
        }
    }
}
