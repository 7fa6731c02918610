/*
 * Builds calculator-specific screen contexts from serialized descriptions, names and indexes.
 * FromString parses a source string into a dictionary and hands it to FromDictionary.
 * FromDictionary dispatches on the context class entry, giving either an equation context for a
 * stored constant or a placeholder derivative text screen. Other helpers build dataset and
 * named-equation contexts from the window model's stores. Two properties supply the HTML placed
 * around function reference pages, loaded from resource files.
 */
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// ScreenContexts for a calculator specific things.
    /// </summary>
    static class CalculatorScreenContexts
    {
        #region Any type

        /// <summary>
        /// Dictionary key whose value selects what FromDictionary builds; ConstantContextClassName
        /// and DerivativeKey are the values it recognizes.
        /// </summary>
        public const string ContextClassKey = "contextclass";
        public const string ConstantContextClassName = "equationcontext";
        public const string DerivativeKey = "DerivativeExample";
        public const string IndexKey = "index";

        /// <summary>
        /// Cached string for reference prefix
        /// </summary>
        static string _ReferenceHtmlPrefix; //there may be a race condition here, but the worst that can happen is that the string gets computed more than once

        /// <summary>
        /// Cached string for reference suffix
        /// </summary>
        static string _ReferenceHtmlSuffix; //there may be a race condition here, but the worst that can happen is that the string gets computed more than once

        /// <summary>
        /// Returns an equation context for the stored constant whose one-based position is under
        /// the index key, or null. For example, index "3" selects Constants[2]. A missing or
        /// non-numeric index leaves the result null, and so does any exception while reading the
        /// constant or building the context, such as an out-of-range position.
        /// </summary>
        public static EquationContext ConstantContextFromDictionary(IGetWindowModel model, DictionaryAttribute dictionary)
        {
            EquationContext result = null;

            const string indexKey = IndexKey;

            var indexString = dictionary.StringForKey(indexKey);
            int? indexOneOriginMaybe = int.TryParse(indexString, out var parsedIndex) ? parsedIndex : (int?)null;
            if (indexOneOriginMaybe != null)
            {
                var indexOneOrigin = indexOneOriginMaybe.Value;
                var indexZeroOrigin = indexOneOrigin - 1;
                try {
                    var equation = model.GetExpressionStoreViaWM().Constants[indexZeroOrigin];
                    result = EquationContext.New(model, equation);
                } catch {
                }
            }

            return result;
        }

        /// <summary>
        /// Parse source into a dictionary, and call FromDictionary
        /// </summary>
        public static IScreenContext FromString(IWindowScreenContext parent, string source)
        {
            IScreenContext context = null;

            try
            {
                // Any failure, whether in parsing or in building the context, ends in an error
                // text screen that shows the source.
                var dictionary = source.SerializeAndWrap(ErrorHandling.Exception);
                context = FromDictionary(parent, dictionary);
            }
            catch
            {
                var text = "Failed to get context" + "\n" + " source=" + source;
                context = TextScreenContexts.FromContent(text, "Error");
            }

            return context;
        }

        /// <summary>
        /// Returns null when the dictionary has no context class entry or its value matches neither
        /// recognized class name.
        /// </summary>
        public static IScreenContext FromDictionary(IGetWindowModel getStore, DictionaryAttribute dictionary)
        {
            IScreenContext result = null;

            const string contextClassKey = ContextClassKey;
            if (dictionary.ContainsKey(contextClassKey))
            {
                var contextClass = dictionary[contextClassKey].PayloadString();

                switch (contextClass)
                {
                    case ConstantContextClassName:
                        result = ConstantContextFromDictionary(getStore, dictionary);
                        break;
                    // Shows only fixed placeholder text; none of the dictionary's other entries
                    // are read.
                    case DerivativeKey:
                        result = TextScreenContexts.FromContent("Derivative here", "Derivative example");
                        break;
                    default:
                        break;
                }
            }

            return result;
        }


        #endregion

        #region Dataset context

        /// <summary>
        /// Writes the index into the dataset store reached through the window model before the
        /// context is created, so the store's selected index changes as a side effect of this call.
        /// </summary>
        public static DatasetContext DatasetScreenContext(IGetWindowModel source, int index)
        {
            var store = source.GetDatasetStoreViaWM();
            store.DatasetAndFriendsIndex = index;
            return DatasetContext.New(source);
        }

        #endregion

        #region Equation Context

        public static EquationContext EquationScreenContext(IGetWindowModel getStore, string equationName)
        {

            // Returns null when the window model has no user equation with this name.
            var equation = getStore.GetUserEquationViaWM(equationName);
            EquationContext result = null;
            if(equation != null)
                result = EquationContext.New(getStore, equation);

            return result;
        }

        /// <summary>
        /// gets html for prefix appended to webscreencontexts for function references
        /// </summary>
        public static String ReferenceHtmlPrefix
        {
            get
            {
                // Loaded from the resource file on first use and kept in the field; a null load is
                // tried again on the next access.
                if (_ReferenceHtmlPrefix == null)
                {
                    var path = "Html.PrefixForReference.htmlPrefix";
                    _ReferenceHtmlPrefix = AppType.ResourceProvider.StringFromFile(path);
                }

                return _ReferenceHtmlPrefix;
            }
        }

        /// <summary>
        /// gets html for suffix appended to webscreencontexts for function references
        /// </summary>
        public static String ReferenceHtmlSuffix
        {
            get
            {
                // When the field is unset, the suffix resource is read and passed through
                // ResolveHTMLSuffix, and that resolved text is returned.
                if (_ReferenceHtmlSuffix == null)
                {
                    var path = "Html.SuffixForReference.htmlSuffix";
                    var string2 = AppType.ResourceProvider.StringFromFile(path);

                    var result = AppEnvironment.Html.ResolveHTMLSuffix(string2);
                    return result;
                }
                else
                    return _ReferenceHtmlSuffix;
            }
        }

        #endregion

    }
}
