/*
 * Builds one function list row from a raw dictionary node after running it through the stat
 * distribution expander. The content entry, trimmed by the met requirements, decides the kind of
 * row. A dictionary becomes a sublist row whose child list is built later for each window. Any
 * other non-null value is parsed into tokens, which give the row's display name and token text. A
 * missing or trimmed-away entry returns null. GetUserExpression looks up the first parsed token in
 * the window's expression store, and the factory uses that expression's name and value to rewrite
 * the hint. ProUpgradeListItem builds a separate row that pushes the purchase screen.
 */
using System;
using System.Linq;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Calculator.Core
{
    static class FunctionListEntryFactory
    {
        public static FunctionListEntry FromDictionaryAttribute(DictionaryAttribute rawNode, IGetWindowModel window, Requirements metRequirements)
        {
            var dict = StatDistributionExpander.ProcessDictionary(rawNode);
            // The variable names cross the constants: the info accessory comes from INFO_KEY, the
            // label and token text from CONTENT_KEY, and the hint from HINT_KEY.
            string contentKey = FunctionListKeys.INFO_KEY;
            String labelKey = FunctionListKeys.CONTENT_KEY;
            String descriptionKey = FunctionListKeys.HINT_KEY;
            String rowTitleKey = FunctionListKeys.ROWTITLE_KEY;
            FunctionListEntry returnValue = null;
            // Defaults to empty so the Replace call below always has a string to work on.
            String description = dict.StringForKey(descriptionKey) ?? "";
            String infoString = dict.StringForKey(contentKey);
            DictionaryAttribute infoDictionary = dict.DictionaryForKey(contentKey);
            String rowTitle = dict.StringForKey(rowTitleKey);
            String content = dict.StringForKey(labelKey);
            // The row title wins, then the content string, then empty; only the sublist branch
            // uses this title.
            String title = rowTitle ?? content ?? "";
            if (dict.ContainsKey(labelKey))
            {
                // A null result means the entry doesn't apply under these requirements, and then
                // returnValue stays null.
                var attribute = dict[labelKey].TrimWithMetRequirements(metRequirements);
                var contentDictionary = attribute as DictionaryAttribute;
                if (contentDictionary != null)
                {
                    var expandTo = UserExpressionStoreConstants.NEquations(UserExpressionType.Function);
                    returnValue = new FunctionListEntryWithSublist(title, description, null, (wndw) =>
                    {
                        return FunctionListFactory.FromDictionaryAttribute(contentDictionary, Commands.Calculator.FunctionListSource.DESCENDANT, wndw, expandTo, metRequirements);
                    });
                }
                else if (attribute != null)
                {
                    var contentString = attribute.PayloadString();
                    // Built from every token, whereas the user expression lookup below uses only
                    // the first token.
                    String result = GetFunctionName(contentString, window);
                    var tokenGenerator = contentString;

                    if (tokenGenerator != null)
                    {
                        
                        var userExpr = GetUserExpression(tokenGenerator, window);

                        if (userExpr != null)
                        {
                            // Each occurrence of the raw content string in the hint is replaced by
                            // the expression's display name with its value, but only when the
                            // stored expression is nonempty.
                            if (userExpr.Expression.IsNonempty())
                            {
                                var replaceWith = UserEquationAdditions.FullDisplayNameWithValue(userExpr);
                                description = description.Replace(tokenGenerator, replaceWith);
                            }
                        }
                    }
                    if (result == null)
                    {
                        throw new ArgumentException();
                    }


                    // When the info entry is a dictionary it takes precedence over the info
                    // string, which then goes unused.
                    if (infoDictionary != null)
                    {
                        returnValue = new FunctionListEntryWithFunction(result, description, infoDictionary, tokenGenerator); 
                    }
                    else
                    {
                        returnValue = new FunctionListEntryWithFunction(result, description, infoString, tokenGenerator);
                    }
                }
            }
            return returnValue;
        }

        public static UserExpression GetUserExpression(String tokenGenerator, IGetWindowModel window)
        {
            UserExpression returnValue = null;
            // Parses the whole string but keeps only the first token, so "a b" looks up "a"; no
            // tokens or no expression store yields null.
            var firstToken = tokenGenerator.ParsedFileString().ToList().FirstOrDefault();
            if (firstToken != null)
            {
                returnValue = window.GetExpressionStoreViaWM()?.GetUserExpressionViaWM(firstToken.GetDisplayString());
            }

            return returnValue;
        }

        public static String GetFunctionName(String tokenGenerator, IGetWindowModel window)
        {
            // Joins each token's display string with single spaces, so tokens A, B and C give "A B
            // C" and no tokens give "".
            var tokenList = tokenGenerator.ParsedFileString().ToList();
            String result = "";
            Boolean first = true;
            foreach (var token in tokenList)
            {
                var appendMe = token.GetDisplayString(window);
                if (first)
                {
                    first = false;
                } else
                {
                    result += " ";
                }
                result += appendMe;
            }
            return result;
        }

        public static IListItem ProUpgradeListItem()
        {
            var app = CalculatorAppEnvironment.GetPlatformCalculatorApp();
            IPurchaseModel upgradeModel = app.GetProUpgradePurchaseModel();
            Func<IScreenContext> getCalcScreen = () =>
            {
                return PurchaseScreenContexts.Create(upgradeModel);
            };
            // Selecting the row runs getCalcScreen, which creates a purchase screen for the
            // upgrade model captured when the row was built.
            return ListItems.PushContext(DrawerModels.List(null, DrawerModels.SettingsTitle("Pro upgrade"), DrawerModels.SettingsText("Complex numbers, numerical integration, and more.  No ads.")), getCalcScreen);
        }
    }
}
