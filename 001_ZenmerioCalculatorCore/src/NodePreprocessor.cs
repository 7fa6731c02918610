/*
 * Passes a dictionary and count to ArrayAttributeExpander.ExpandDictionary and returns its result,
 * which is the input node itself when no expansion applies.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Resources;
using Zenmerio.Calculator.Resources;
using Zenmerio.DataLayer;

namespace Zenmerio.Calculator.Core
{
    public class NodePreprocessor
    {
        public static DictionaryAttribute ProcessDictionary(DictionaryAttribute inputNode, int expandTo)
        {
            inputNode = ArrayAttributeExpander.ExpandDictionary(inputNode, expandTo);

            return inputNode;
        }
    }
}
