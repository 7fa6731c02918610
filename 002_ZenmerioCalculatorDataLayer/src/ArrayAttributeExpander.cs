/*
 * Expands template entries in attribute trees. ExpandDictionary checks a dictionary for the
 * expandTo and content keys, ExpandedClone walks the content array, and NumericisedClone turns
 * each marked member into numbered copies. The count always comes from the caller's argument,
 * never from the value stored under expandTo.
 */
using System.Collections.Generic;

using Zenmerio.Common;

namespace Zenmerio.Calculator.DataLayer
{
    public static class ArrayAttributeExpander
    {
        public static string EXPAND_ME_KEY = "expandMe";
        public static string EXPAND_TO_KEY = "expandTo";
        public static string CONTENT_KEY = "content";

        /// <summary>
        /// Members without the expandMe key are added as the same references, not copies. With
        /// toInteger 3 a marked member becomes three clones numbered 1, 2, 3 in order. With 0 or
        /// less it is dropped.
        /// </summary>
        public static ArrayAttribute ExpandedClone(ArrayAttribute node, int toInteger)
        {
            var cloneMembers = node.Payload;
            var clone = new List<GenericAttribute>();
            var expandMeKey = EXPAND_ME_KEY;

            foreach (var member in cloneMembers)
            {
                bool expand = false;
                if (member is DictionaryAttribute dict
                    && dict.ContainsKey(expandMeKey))
                {
                    expand = true;
                    for (int i = 1; i <= toInteger; i++)
                    {
                        var numbered = NumericisedClone(dict, i);
                        clone.Add(numbered);
                    }
                }

                if (!expand)
                {
                    clone.Add(member);
                }
            }
            var ret = new ArrayAttribute(clone);
            return ret;
        }

        public static DictionaryAttribute NumericisedClone(DictionaryAttribute node, int toInteger)
        {
            var intStr = toInteger.ToString();
            // The "##" marker is swapped for toInteger's decimal text, for example "12" for 12.
            var clone = node.CopyDeepButReplaceString("##", intStr);
            var ret = clone as DictionaryAttribute;
            return ret;
        }

        public static DictionaryAttribute ExpandDictionary(DictionaryAttribute node, int expandTo)
        {
            var expandToKey = EXPAND_TO_KEY;
            var contentKey = CONTENT_KEY;
            // If either key is missing or content is not an array, the input node itself is
            // returned, not a copy.
            if (node.ContainsKey(expandToKey) && node.ContainsKey(contentKey))
            {
                var maybeArrayMembers = node[contentKey];
                if (maybeArrayMembers is ArrayAttribute array)
                {
                    var expandedArray = ExpandedClone(array, expandTo);
                    var clone = node.CopyDeep() as DictionaryAttribute;
                    clone.Remove(contentKey);
                    clone[contentKey] = expandedArray;
                    return clone;
                }
            }
            return node;
        }

    }
}
