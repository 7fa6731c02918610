using System;

namespace Zenmerio.Common
{
    public static class PathCombiners
    {
        /// <summary>
        /// Tries to use '.' as a separator.  If one string ends with a '.' or the other begins with one, it doesn't
        /// add another '.' there.
        /// </summary>
        public static string CombineEmbeddedPaths(string s1, string s2)
        {
            if (string.IsNullOrEmpty(s1))
            {
                // An empty or null side returns the other unchanged, which may itself be null.
                return s2;
            }
            if (string.IsNullOrEmpty(s2))
            {
                return s1;
            }

            // Every leading or trailing dot is trimmed, not just one, so "a.." and "..b" give
            // "a.b".
            string trimmed1 = s1.TrimEnd(".".ToCharArray());
            string trimmed2 = s2.TrimStart(".".ToCharArray());
            return trimmed1 + "." + trimmed2;
        }

        public static Func<string, string, string> Embedded
        {
            get
            {
                return (s1, s2) => CombineEmbeddedPaths(s1, s2);
            }
        }
    }
}
