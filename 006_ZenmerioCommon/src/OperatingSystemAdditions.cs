/*
 * Extension helpers on WJOperatingSystem that forward path queries to its PathProvider, gate
 * upgrade persistence, reduce the fuzzy mobile check to IsTrue, and resolve a native-object
 * factory before reading the copy-paste buffer.
 */
using System;
using System.Threading.Tasks;

namespace Zenmerio.Common
{
    public static class OperatingSystemAdditions
    {
        /// <summary>
        /// If toValue is false, nothing is persisted and false is returned.
        /// </summary>
        public static bool PersistUpgradeState(this WJOperatingSystem os, string upgradeName, bool toValue)
        {
            bool success = false;
            // Only a true value reaches DoPersistUpgradeState, so it is never asked to store
            // false.
            if (toValue)
            {
                success = os.DoPersistUpgradeState(upgradeName, toValue);
            }
            return success;
        }

        public static string GetUserFacingDirectory(this WJOperatingSystem os)
        {
            return os.PathProvider.GetUserFacingDirectory();
        }


        public static char DirectorySeparatorChar(this WJOperatingSystem os)
        {
            return os.PathProvider.DirectorySeparatorChar();
        }



        public static char[] DirectorySeparatorCharArray(this WJOperatingSystem os)
        {
            return os.PathProvider.DirectorySeparatorCharArray();
        }

        public static bool IsDefinitelyMobile(this WJOperatingSystem os)
        {
            return os.IsMobileFuzzy().IsTrue();
        }

        public static async Task<string> GetCopyPasteBufferContents(this WJOperatingSystem os, Func<IGetNativeObject> helper)
        {
            // The factory runs once, before the await, and its result goes to the overload taking
            // IGetNativeObject.
            IGetNativeObject helperV = helper();
            return await os.GetCopyPasteBufferContents(helperV);
        }
    }
}
