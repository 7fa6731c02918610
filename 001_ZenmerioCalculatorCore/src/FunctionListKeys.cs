/*
 * Names of the dictionary keys read when building function lists, such as the bar title, row title
 * and content entries.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    internal static class FunctionListKeys
    {
        public static string HINT_KEY = "hint";

        public static string ROWTITLE_KEY = "rowTitle";

        public static string CONTENT_KEY = "content";

        public static string INFO_KEY = "info";

        public static string BARTITLE_KEY = "barTitle";
    }
}
