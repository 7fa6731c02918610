/*
 * Loads the calculator's bundled plist data files through the app's resource provider. Filename
 * wraps a root name with the Plists. prefix and .xml suffix, so "Units" becomes
 * "Plists.Units.xml". The Raw properties parse their file again on every get, since nothing is
 * stored here. Units is read as an array and the others as dictionaries.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Resources;
using Zenmerio.Calculator.Resources;
using Zenmerio.DataLayer;

namespace Zenmerio.Calculator.Core
{
    public static class TreeImports
    {
        private const string XMLFilePrefix = "Plists.";

        private const string XMLFileSuffix = ".xml";

        public static string Filename(string root)
        {
            return XMLFilePrefix + root + XMLFileSuffix;
        }

        public static DictionaryAttribute RawFunctionsDictionaryNode
        {
            get
            {
                var node = RawDictionaryNode(Filename("Functions"));
                return node;
            }
        }

        public static ArrayAttribute RawUnitsArrayNode
        {
            get
            {
                return RawArrayNode(Filename("Units"));
            }
        }

        public static DictionaryAttribute RawConstantsDictionaryNode
        {
            get
            {
                var node = RawDictionaryNode(Filename("Constants"));
                return node;
            }
        }

        public static DictionaryAttribute RawTrigDictionaryNode
        {
            get
            {
                var node = RawDictionaryNode(Filename("TrigFunctions"));
                return node;
            }
        }

        public static DictionaryAttribute RawMatrixFunctionsDictionaryNode
        {
            get
            {
                var node = RawDictionaryNode(Filename("MatrixFunctions"));
                return node;
            }
        }

        public static DictionaryAttribute RawStatTemplateNode
        {
            get
            {
                var node = RawDictionaryNode(Filename("StatTemplate"));
                return node;
            }
        }

        public static DictionaryAttribute RawDictionaryNode(String path, ResourceProvider provider = null)
        {
            // A null provider falls back to AppType.ResourceProvider; RawArrayNode offers no such
            // choice and always uses it.
            if (provider == null)
            {
                provider = AppType.ResourceProvider;
            }
            var node = PlistParseHelper.ParseResourceFileDictionary(path, true, provider);
            return node;
        }

        public static ArrayAttribute RawArrayNode(String path)
        {
            var provider = AppType.ResourceProvider;
            return PlistParseHelper.ParseResourceFileArray(path, true, provider);
        }
    }

}
