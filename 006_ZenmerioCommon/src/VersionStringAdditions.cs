using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
    public static class VersionStringAdditions
    {
        public static IEnumerable<int> ToInts(this string versionString)
        {
            string[] components = versionString.Split(".".ToCharArray());
            foreach (string c in components)
            {
                // A component TryParseQ rejects counts as 0, so "1.x" and "1.0" give the same
                // numbers.
                int? i = Maths.IntAdditions.TryParseQ(c);
                if (i.HasValue)
                {
                    yield return i.Value;
                }
                else
                {
                    yield return 0;
                }
            }
        }

        
        /// <summary>
        /// Compares version strings.  If version strings are numbers separated by dots,
        /// this returns a negative number if the first version is smaller, positive if the first
        /// version is greater, and 0 if they are the same.
        /// </summary>
        public static int CompareVersions(string v1, string v2)
        {
            IEnumerable<int> leader = v1.ToInts();
            IEnumerable<int> follower = v2.ToInts();
            int result = 0;
            leader.CoEnumerate(follower, (i1, i2) =>
            {
                // Only the first differing component decides the result; later ones cannot
                // override it.
                if (result == 0)
                {
                    result = i1.CompareTo(i2);
                }
            });
            if (result == 0)
            {
                // When the shared prefix matches, the longer string is greater, so "1.2.0" is
                // greater than "1.2".
                result = leader.Count().CompareTo(follower.Count());
            }
            return result;
        }
    }
}
