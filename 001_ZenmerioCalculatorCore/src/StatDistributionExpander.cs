/*
 * Expands a template tree for a statistical distribution by visiting it and rebuilding every node.
 * Placeholder tokens in strings are replaced with the distribution's names, variable names, comma
 * runs and suffixes. ProcessDictionary is the entry point: a dictionary that names a full
 * distribution gets the shared stat template expanded for it, and any other dictionary is returned
 * as given. The constructor takes variable names from the explicit var keys or else from the
 * distribution's minimum parameters.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    internal class StatDistributionExpander : AttributeVisitor<GenericAttribute>
    {
        /// <summary>
        /// These tokens serve both as keys in the input dictionary and as text replaced wherever
        /// they appear in template strings.
        /// </summary>
        public const string VAR1_KEY = "#Var1";
        public const string VAR2_KEY = "#Var2";
        public const string FULL_DISTRIBUTION_NAME_KEY = "#FullDistributionName";
        public const string SHORT_DISTRIBUTION_NAME_KEY = "#ShortDistributionName";
        public const string ROWTITLE_HINT_KEY = "#RowTitleHint";

        public const string ARG_COMMAS_FUNCTION_KEY = "#ArgCommasFunction";
        public const string ARG_COMMAS_CONSTANT_KEY = "#ArgCommasConstant";
        public const string ALL_VARS_KEY = "#AllVars";
        public const string HINT_SUFFIX_KEY = "#HintSuffix";

        public string FullDistributionName { get; set; }

        public string ShortDistributionName { get; set; }

        public List<string> VarNames { get; set; }

        public string HintSuffix { get; set; }

        public string RowTitleSuffix { get; set; }

        /// <summary>
        /// Zero when VarNames is null, so the comma counts are still defined.
        /// </summary>
        public int NVars
        {
            get { return VarNames?.Count ?? 0; }
        }

        /// <summary>
        /// The name is lowercased before lookup. Only the first n parameter names are kept, where n
        /// is the distribution's minimum argument count, so any parameters beyond the minimum are
        /// left out.
        /// </summary>
        public void GetVarnamesFromShortDistributionName(string shortDistributionName)
        {
            VarNames = new List<string>();
            StatDistributionGetter dag = StatFunctionLookups.DistributionNamed(shortDistributionName.ToLowerInvariant());
            int n = dag.MinimumNumberOfArguments;
            var paramInfos = dag.GetParameters(n);
            for (int i = 0; i < n; i++)
            {
                var piName = paramInfos[i].Name;
                VarNames.Add(piName);
            }
        }

        /// <summary>
        /// Removes each space and upper-cases the letter after it, and drops a trailing space:
        /// "normal distribution" becomes "normalDistribution". The first letter is not changed.
        /// </summary>
        public static string GetShortDistributionName(string fullDistributionName)
        {
            string returnMe = fullDistributionName;
            int spaceIndex = returnMe.IndexOf(' ');
            while (spaceIndex != -1)
            {
                if (spaceIndex < returnMe.Length - 1)
                {
                    var sub1 = returnMe.Substring(0, spaceIndex);
                    var sub2 = returnMe.Substring(spaceIndex + 1, 1);
                    var sub3 = returnMe.Substring(spaceIndex + 2);
                    returnMe = sub1 + sub2.ToUpperInvariant() + sub3;
                }
                else
                {
                    returnMe = returnMe.Substring(0, spaceIndex);
                }

                spaceIndex = returnMe.IndexOf(' ');
            }

            return returnMe;
        }

        /// <param name="input">input should have key FULL_DISTRIBUTION_NAME_KEY</param>
        public StatDistributionExpander(DictionaryAttribute input)
        {
            var newFullDistributionName = input.StringForKey(FULL_DISTRIBUTION_NAME_KEY);
            // An explicit short-name entry takes priority over the name derived from the full
            // name.
            string newShortDistributionName = input.StringForKey(SHORT_DISTRIBUTION_NAME_KEY) ??
                                              GetShortDistributionName(newFullDistributionName);
            var var1 = input.StringForKey(VAR1_KEY);
            var var2 = input.StringForKey(VAR2_KEY);
            if (var1 == null)
            {
                // Dictionary doesn't contain explicit var names, get them from the distribution.
                GetVarnamesFromShortDistributionName(newShortDistributionName);
            }
            else
            {
                // Var2 is read only when var1 is given; a var2 without var1 is ignored and the
                // distribution's parameter names are used instead.
                VarNames = new List<string>() {var1};
                if (var2 != null)
                {
                    VarNames.Add(var2);
                }
            }

            // Missing suffixes become empty strings, so their placeholders are removed when tokens
            // are replaced.
            var newHintSuffix = input.StringForKey(HINT_SUFFIX_KEY) ?? "";
            var newRowTitleSuffix = input.StringForKey(ROWTITLE_HINT_KEY) ?? "";

            FullDistributionName = newFullDistributionName;
            ShortDistributionName = newShortDistributionName;
            HintSuffix = newHintSuffix;
            RowTitleSuffix = newRowTitleSuffix;
        }

        public static DictionaryAttribute ProcessDictionary(DictionaryAttribute node)
        {
            var fullNameKey = FULL_DISTRIBUTION_NAME_KEY;
            DictionaryAttribute returnMe;
            // The visit walks the shared RawStatTemplateNode and builds a new tree; the input node
            // is read only by the constructor.
            if (node.ContainsKey(fullNameKey))
            {
                var visitMe = TreeImports.RawStatTemplateNode;
                var visitor = new StatDistributionExpander(node);
                returnMe = visitMe.Accept(visitor) as DictionaryAttribute;
            }
            else
            {
                returnMe = node;
            }

            return returnMe;
        }

        public override GenericAttribute VisitGeneric(GenericAttribute leaf)
        {
            // Leaves without their own override are returned through CloneAttribute rather than as
            // the template's own objects.
            return leaf.CloneAttribute();
        }

        public override GenericAttribute Visit(ArrayAttribute node)
        {
            // Each child is visited in order into a new array, leaving the template array as it
            // was.
            var returnMe = new ArrayAttribute();
            foreach (var child in node)
            {
                var processedChild = child.Accept(this);
                returnMe.Add(processedChild);
            }

            return returnMe;
        }

        public override GenericAttribute Visit(DictionaryAttribute node)
        {
            // Keys are copied as they are and only the values are expanded, so tokens inside keys
            // are not replaced.
            var returnMe = new DictionaryAttribute();
            foreach (var kvp in node)
            {
                var k = kvp.Key;
                var v = kvp.Value;
                var processedV = v.Accept(this);
                returnMe[k] = processedV;
            }

            return returnMe;
        }

        /// <summary>
        /// Builds nCommas commas with a space before every comma after the first: 0 gives "", 1
        /// gives "," and 3 gives ", , ,".
        /// </summary>
        public virtual string GetCommas(int nCommas)
        {
            var returnMe = nCommas == 0 ? "" : ",";
            for (int ii = 1; ii < nCommas; ii++)
            {
                returnMe += " ,";
            }

            return returnMe;
        }

        public virtual string GetCommasForFunction()
        {
            // A function gets one comma per variable, so two variables give ", ,".
            int nAfterConversion = NVars;
            return GetCommas(nAfterConversion);
        }

        public virtual string GetCommasForConstant()
        {
            int nAfterConversion = NVars;
            // A constant gets one comma fewer, never below zero: two variables give ",", and zero
            // or one give "".
            int nAfterConversionMinus1 = nAfterConversion == 0 ? 0 : nAfterConversion - 1;
            return GetCommas(nAfterConversionMinus1);
        }

        public virtual string GetAllVars()
        {
            return VarNames.ToCommaSeparatedList(s => s);
        }

        public override GenericAttribute Visit(StringAttribute node)
        {
            var cur = node.Payload;
            // Both names are read through SafeEntry, since a distribution may have only one
            // variable.
            var var1Replacement = VarNames.SafeEntry(0);
            var var2Replacement = VarNames.SafeEntry(1);
            var distributionFullReplacement = FullDistributionName;
            var distributionShortReplacement = ShortDistributionName;
            var nVars = NVars;

            var var1Key = VAR1_KEY;
            var var2Key = VAR2_KEY;
            var fullDistKey = FULL_DISTRIBUTION_NAME_KEY;
            var shortDistKey = SHORT_DISTRIBUTION_NAME_KEY;
            var rowHintKey = ROWTITLE_HINT_KEY;

            var argCommasCalendKey = ARG_COMMAS_FUNCTION_KEY;
            var argCommasCalcKey = ARG_COMMAS_CONSTANT_KEY;
            var allVarsKey = ALL_VARS_KEY;
            var hintSuffixKey = HINT_SUFFIX_KEY;
            var myHintSuffix = HintSuffix;
            // Each replacement runs on the output of the one before, so text inserted earlier,
            // such as a variable name, is searched for later tokens. No token is a prefix of
            // another, so a shorter token never cuts into a longer one. For variables a and b,
            // "#ArgCommasConstant" becomes "," and "#ArgCommasFunction" becomes ", ,".
            var returnMe = new StringAttribute(cur
                .Replace(var1Key, var1Replacement)
                .Replace(var2Key, var2Replacement)
                .Replace(fullDistKey, distributionFullReplacement)
                .Replace(shortDistKey, distributionShortReplacement)
                .Replace(argCommasCalendKey, GetCommasForFunction())
                .Replace(argCommasCalcKey, GetCommasForConstant())
                .Replace(allVarsKey, GetAllVars())
                .Replace(rowHintKey, RowTitleSuffix)
                .Replace(
                    hintSuffixKey,
                    myHintSuffix

                ),
                false);
            return returnMe;
        }
    }
}
