/*
 * Builds the list of functions or constants shown in a picker from bundled dictionary trees.
 * FromSource picks the tree for a list kind and hands it to FromDictionaryAttribute. That method
 * expands the dictionary, reads its title, keeps content whose requirements are met and turns each
 * dictionary entry into a list item. When the platform reports that a pro upgrade is possible, the
 * function and trig lists get an extra upgrade item at the end.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.DataLayer;

namespace Zenmerio.Calculator.Core
{
    internal static class FunctionListFactory
    {
        public static FunctionList FromDictionaryAttribute(DictionaryAttribute anode, FunctionListSource source, IGetWindowModel window, int expandTo, Requirements metRequirements)
        {
            // Preprocessing runs before any key is read, so the title and content come from the
            // expanded dictionary rather than the raw node.
            var dAnode = NodePreprocessor.ProcessDictionary(anode, expandTo);

            var hintKey = FunctionListKeys.BARTITLE_KEY;
            var subcatKey = FunctionListKeys.ROWTITLE_KEY;
            // The bar title comes from the bar-title key first, then from the row-title key, and
            // is empty when neither is present.
            string barTitle;
            if (dAnode.ContainsKey(hintKey))
            {
                barTitle = dAnode.StringForKey(hintKey);
            }
            else if (dAnode.ContainsKey(subcatKey))
            {
                barTitle = dAnode.StringForKey(subcatKey);
            }
            else if (dAnode.ContainsKey(FunctionListKeys.BARTITLE_KEY))
            {
                barTitle = dAnode.StringForKey(FunctionListKeys.BARTITLE_KEY);
            }
            else
            {
                barTitle = "";
            }
            var entries = new List<IListItem>();
            var contentKey = FunctionListKeys.CONTENT_KEY;
            if (dAnode.ContainsKey(contentKey))
            {
                // Content is trimmed to the met requirements first. If the result is not an array,
                // the list stays empty. Children that are not dictionaries, and entries for which
                // the entry factory returns null, are skipped.
                var contentListHolder = dAnode[contentKey].TrimWithMetRequirements(metRequirements, false);
                var contentList = contentListHolder as ArrayAttribute;
                if (contentList != null)
                {
                    foreach (var listNode in contentList)
                    {
                        var listNodeAsDictionary = listNode as DictionaryAttribute;
                        if (listNodeAsDictionary != null)
                        {
                            var entry = FunctionListEntryFactory.FromDictionaryAttribute(
                                listNodeAsDictionary, window, metRequirements);
                            if (entry != null)
                            {
                                entries.Add(entry);
                            }
                        }
                    }
                }
            }

            // This check runs after the content is collected, so the upgrade item is always last;
            // constant and matrix lists never get it.
            if (CalculatorAppEnvironment.GetPlatformCalculatorApp().GetCouldProUpgrade()
                && (source == FunctionListSource.FUNC || source == FunctionListSource.TRIG))
            {
                var upgradeListItem = FunctionListEntryFactory.ProUpgradeListItem();
                entries.Add(upgradeListItem);
            }

            return new FunctionList(barTitle, entries);
        }

        public static FunctionList FromSource(FunctionListSource source, IGetWindowModel window, int expandTo, Requirements metRequirements)
        {
            DictionaryAttribute anode = null;
            switch (source)
            {
                case FunctionListSource.FUNC:
                    anode = TreeImports.RawFunctionsDictionaryNode;
                    break;
                case FunctionListSource.CNST:
                    anode = TreeImports.RawConstantsDictionaryNode;
                    break;
                case FunctionListSource.TRIG:
                    anode = TreeImports.RawTrigDictionaryNode;
                    break;
                case FunctionListSource.MATRIX:
                    anode = TreeImports.RawMatrixFunctionsDictionaryNode;
                    break;
                default:
                    // Any source without a bundled tree throws instead of yielding an empty list.
                    throw new Exception($"No data found for {source}");
            }

            return FromDictionaryAttribute(anode, source, window, expandTo, metRequirements);
        }
    }
}
