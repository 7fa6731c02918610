/*
 * Hands a dictionary node to ArrayAttributeExpander.ExpandDictionary and returns either an
 * expanded deep copy or the unchanged input node.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Calculator.DataLayer
{
    public class NodePreprocessor
    {
        public NodePreprocessor() { }

        public static DictionaryAttribute ProcessDictionary(DictionaryAttribute inputNode, int expandTo)
        {
            var ret = ArrayAttributeExpander.ExpandDictionary(inputNode, expandTo);
            return ret;
        }

    }
    
}
