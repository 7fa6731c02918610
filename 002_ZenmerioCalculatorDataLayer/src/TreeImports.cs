/*
 * Loads the calculator's plist resources as attribute trees. Filename maps a root name to a
 * resource path. Each Raw property passes that path to RawDictionaryNode or RawArrayNode, which
 * parse it through PlistParseHelper with a CalculatorResourceProvider. Nothing is cached, so every
 * property read parses the resource again.
 */
using Zenmerio.Calculator.Resources;
using Zenmerio.DataLayer;
using Zenmerio.Common;
using Zenmerio.Common.Resources;

namespace Zenmerio.Calculator.DataLayer
{
    public static class TreeImports
    {
        const string XMLFilePrefix = "Resources.Plists.";
        const string XMLFileSuffix = ".xml";
        /// <summary>
        /// For root "Units" this gives "Resources.Plists.Units.xml". The root is concatenated
        /// without any check.
        /// </summary>
        public static string Filename(string root)
        {
            var tmp = XMLFilePrefix + root + XMLFileSuffix;
            return tmp;
        }

        public static DictionaryAttribute RawFunctionsDictionaryNode
        {
            get
            {
                var path = Filename("Functions");
                var ret = RawDictionaryNode(path);
                return ret;
            }
        }
        /// <summary>
        /// Units is the only resource here whose root is read as an array rather than a dictionary.
        /// </summary>
        public static ArrayAttribute RawUnitsArrayNode
        {
            get
            {
                var path = Filename("Units");
                var ret = RawArrayNode(path);
                return ret;
            }
        }
        public static DictionaryAttribute RawConstantsDictionaryNode
        {
            get
            {
                var path = Filename("Constants");
                var ret = RawDictionaryNode(path);
                return ret;
            }
        }
        public static DictionaryAttribute RawTrigDictionaryNode
        {
            get
            {
                var path = Filename("TrigFunctions");
                var ret = RawDictionaryNode(path);
                return ret;
            }
        }
        public static DictionaryAttribute RawMatrixFunctionsDictionaryNode
        {
            get
            {
                var path = Filename("MatrixFunctions");
                var ret = RawDictionaryNode(path);
                return ret;
            }
        }
        public static DictionaryAttribute RawStatTemplateNode
        {
            get
            {
                var path = Filename("StatTemplate");
                var ret = RawDictionaryNode(path);
                return ret;
            }
        }

        /// <summary>
        /// A null provider, the default, is replaced with a new CalculatorResourceProvider, so
        /// passing one lets callers choose where the file is read from.
        /// </summary>
        public static DictionaryAttribute RawDictionaryNode(string path, ResourceProvider provider = null)
        {
            if (provider == null)
            {
                provider = new CalculatorResourceProvider();
            }
            var ret = PlistParseHelper.ParseResourceFileDictionary(path, true, provider);
            return ret;
        }
        /// <summary>
        /// Unlike RawDictionaryNode, this takes no provider and always builds a new
        /// CalculatorResourceProvider.
        /// </summary>
        public static ArrayAttribute RawArrayNode(string path)
        {
            var provider = new CalculatorResourceProvider();
            var ret = PlistParseHelper.ParseResourceFileArray(path, true, provider);
            return ret;
        }
    }
}
