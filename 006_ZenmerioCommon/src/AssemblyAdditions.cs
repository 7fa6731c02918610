using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenmerio.Common
{
    /// <summary>
    /// Names of embedded resources. An embedded file's manifest name is the assembly's simple name,
    /// a dot, and the name the code asks for, e.g. "Zenmerio.Html.Default.htmlPrefix".
    /// </summary>
    public static class AssemblyAdditions
    {
        public static string ManifestResourcePrefix(this Assembly assembly)
        {
            return assembly.GetName().Name + ".";
        }

        /// <summary>
        /// The names, without the manifest prefix, of the resources whose name starts with
        /// prefix; e.g. "Images.key" gives "Images.key.64x64.png".
        /// </summary>
        public static IEnumerable<string> ManifestEntriesWithPrefix(this Assembly assembly, string prefix)
        {
            var manifestPrefix = assembly.ManifestResourcePrefix();
            return assembly.GetManifestResourceNames()
                .Where(name => name.StartsWith(manifestPrefix + prefix, System.StringComparison.Ordinal))
                .Select(name => name.Substring(manifestPrefix.Length))
                .ToList();
        }
    }
}
