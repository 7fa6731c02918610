using Zenmerio.Common.Debugging;
using Zenmerio.Common.Resources;
using System;
using System.Diagnostics;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// This class represents the contents of a web screen.
    /// </summary>
    public class WebScreenModel : IGetCSSPath, IHTML
    {
        /// <summary>
        /// This function gets the body of the document.
        /// </summary>
        public Func<string> HtmlGetter { get; set; }

        /// <summary>
        /// The path to the CSS file in the assets.
        /// </summary>
        public string CSSPath { get; set; }

        /// <summary>
        /// If this is true, then JavaScript will run, and HTML elements with things like form actions will do things.
        /// </summary>
        public bool TrustedSource { get; set; }

        /// <summary>
        /// The HTML prefix that goes at the start of a page.
        /// </summary>
        public string RawHtmlPrefix { get; set; }

        private string RawBaseUrlString { get; set; }

        public string GetBaseUrlString()
        {
            // A null base URL falls back to the installation default each time this is called.
            var s = RawBaseUrlString ?? AppEnvironment.Html.DefaultBaseUrlString();
            CommonDebug.LogLineOnce("Base url\n", s);
            return s;
        }

        public string GetCSSPath() => CSSPath;

        public string GetHtmlBody()
        {
            // The getter runs on every call, so the body reflects the current content.
            string r = HtmlGetter();
            return AppEnvironment.Html.ResolveHTMLBody(r);
        }

        /// <summary>
        /// This function returns the HTML prefix that goes at the start of a page, as resolved by the installation.
        /// </summary>
        /// <returns></returns>
        public string GetHTMLPrefix()
        {
            return AppEnvironment.Html.ResolveHTMLPrefix(RawHtmlPrefix, this);
        }

        /// <summary>
        /// Goes at the end of the page.
        /// ALLOWED to be null to ignore.
        /// </summary>
        public string HtmlSuffix { get; set; }

        public string GetHtml()
        {
            string a = GetHTMLPrefix();
            string b = GetHtmlBody();
            string c = HtmlSuffix;
            // A null suffix joins as empty text, so it adds nothing.
            string d = a + b + c;
            CommonDebug.LogLineOnce("Html\\n", d);
            return d;
        }

        [Conditional("DEBUG")]
        private void CheckCSSExistence()
        {
        }

        /// <summary>
        /// Creates the model of a web screen.
        /// </summary>
        /// <param name="rawBodyGetter"></param>
        /// <param name="baseUrlString">Everything is relative to this.</param>
        /// <param name="cssPath">If this is null, then the installation's default is used.</param>
        /// <param name="rawHtmlPrefix"></param>
        /// <param name="htmlSuffix"></param>
        /// <param name="trustedSource"></param>
        public WebScreenModel(
            Func<string> rawBodyGetter,
            string baseUrlString,
            string cssPath,
            string rawHtmlPrefix,
            string htmlSuffix,
            bool trustedSource = true)
        {
            HtmlGetter = rawBodyGetter;
            RawHtmlPrefix = rawHtmlPrefix;
            // A null path gets the installation's absolute CSS path, once, at construction.
            CSSPath = cssPath ?? AppEnvironment.Html.AbsoluteCssPath();
            // Compiled only in DEBUG builds, and its body is empty.
            CheckCSSExistence();
            HtmlSuffix = htmlSuffix;
            RawBaseUrlString = baseUrlString;
            TrustedSource = trustedSource;
        }
    }
}
