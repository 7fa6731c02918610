/*
 * Calculator layer over the shared HTML helpers that fills placeholder tokens in page templates:
 * the prefix gets the computed body font percentage and the suffix gets the JavaScript path
 * prefix.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    public abstract class CalculatorHTMLFunctions : HTMLFunctions
    {
        public const string RawHTMLImagePath = "Content/Images/";
        public const string RawHTMLJsPath = "__CalculatorEnvironment.HtmlJsPathPrefix__";
        public const string BodyFontSizeString = "__CalculatedHtmlBodyFontSize__";

        public CalculatorHTMLFunctions()
        {
        }

        /// <summary>
        /// Defaults to an empty string, which simply removes the path token from the suffix;
        /// subclasses may override it.
        /// </summary>
        public virtual string GetHtmlJsPathPrefix()
        {
            return "";
        }

        public override string ResolveHTMLPrefix(string rawPrefix, IGetCSSPath model)
        {
            // Base resolution runs first, then the font-size token in its output is replaced with
            // the percentage's default ToString form.
            var returnMe = base.ResolveHTMLPrefix(rawPrefix, model);
            var percentage = CalculatorFonts.GetCalculatorHtmlBodyFontPercentage();
            var asString = percentage.ToString();
            returnMe = returnMe.Replace(BodyFontSizeString, asString);
            return returnMe;
        }

        public override string ResolveHTMLSuffix(string rawSuffix)
        {
            var jsPath = GetHtmlJsPathPrefix();
            var key = RawHTMLJsPath;
            return rawSuffix.Replace(key, jsPath);
        }
    }
}
