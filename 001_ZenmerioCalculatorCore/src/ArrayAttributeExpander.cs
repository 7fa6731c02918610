/*
 * Turns template entries in attribute trees into numbered copies. ExpandDictionary works only when
 * a dictionary has both the expandTo and content keys and its content is an array; it then returns
 * a clone whose content is rebuilt by ExpandedClone. There, each dictionary item holding the
 * expandMe key is replaced by NumericisedClone copies numbered 1 to the count, and other items
 * stay in place.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core
{
    public static class ArrayAttributeExpander
    {
        public static String EXPAND_ME_KEY = "expandMe";
        public static String EXPAND_TO_KEY = "expandTo";
        public static String CONTENT_KEY = "content";

        // First, we need a clone that expands our array nodes
        public static ArrayAttribute ExpandedClone(ArrayAttribute node, int toInteger)
        {
            var input = node.Payload;
            var output = new List<GenericAttribute>();

            String expandMeKey = EXPAND_ME_KEY;
            foreach (var item in input)
            {
                bool didExpand = false;
                var dict = item as DictionaryAttribute;
                if(dict != null)
                {
                    if(dict.ContainsKey(expandMeKey))
                    {
                        // This is set even for a count of 0 or less, which drops the template from
                        // the output; with count 3, [A, T, B] becomes [A, T1, T2, T3, B].
                        didExpand = true;
                        // We need an expansion here!
                        for(int i = 1; i <= toInteger; i++)
                        {
                            var numAttribute = NumericisedClone(dict, i);
                            output.Add(numAttribute);
                        }
                    }
                }
                if(!didExpand)
                {
                    // Other items are kept as the same objects, not cloned.
                    output.Add(item);
                }
            }
            return new ArrayAttribute(output);
        }

        public static DictionaryAttribute NumericisedClone(DictionaryAttribute node, int toInteger)
        {
            String integerString = toInteger.ToString();
            return node.CloneAttributeButReplaceString("##", integerString) as DictionaryAttribute;
        }

        public static DictionaryAttribute ExpandDictionary(DictionaryAttribute node, int expandTo)
        {
            String expandMeKey = EXPAND_TO_KEY;
            String contentKey = CONTENT_KEY;

            // Only the presence of expandTo is checked; the copy count comes from the expandTo
            // argument. In every other case the same node is returned.
            if(node.ContainsKey(expandMeKey) && node.ContainsKey(contentKey))
            {
                // Retrieve the content node
                var array = node[contentKey] as ArrayAttribute;
                if(array != null)
                {
                    // Replace it with an expanded version
                    var replace = ExpandedClone(array, expandTo);
                    var cloned = node.CloneAttribute() as DictionaryAttribute;
                    // Remove the content key
                    cloned.Remove(contentKey);
                    cloned[contentKey] = replace;
                    return cloned;
                }
            }
            return node;
        }
    }
}
