using Zenmerio.Common.Resources;
using System;

namespace Zenmerio.Common.Graphics
{
    public static class WebScreenModels
    {
        /// <summary>
        /// Gets a WSM from strings.
        /// </summary>
        /// <param name="html"></param>
        /// <param name="baseUrlString"></param>
        /// <param name="cssPath"></param>
        /// <param name="htmlPrefix"></param>
        /// <param name="htmlSuffix"></param>
        /// <param name="trustedSource"></param>
        /// <returns></returns>
        public static WebScreenModel FromStrings(string html, string baseUrlString, string cssPath, string htmlPrefix = "", string htmlSuffix = "", bool trustedSource = true) => FromGetters(() => html, baseUrlString, cssPath, htmlPrefix, htmlSuffix, trustedSource);

        /// <summary>
        /// Gets a WSM from any string sources.
        /// </summary>
        /// <param name="htmlGetter"></param>
        /// <param name="baseUrlString"></param>
        /// <param name="cssPath"></param>
        /// <param name="htmlPrefix"></param>
        /// <param name="htmlSuffix"></param>
        /// <param name="trustedSource"></param>
        /// <returns></returns>
        public static WebScreenModel FromGetters(Func<string> htmlGetter, string baseUrlString = null, string cssPath = null, string htmlPrefix = "", string htmlSuffix = "", bool trustedSource = true) => new WebScreenModel(htmlGetter, baseUrlString, cssPath, htmlPrefix, htmlSuffix, trustedSource);

        public static string GenericHtmlSuffix
        {
            get
            {
                // This resource is read anew on every access.
                var path = "Html.Default.htmlSuffix";
                return AppType.ResourceProvider.StringFromFile(path, true, true);
            }
        }

        public static string GenericHtmlPrefix
        {
            get
            {
                // This resource is read anew on every access.
                var path = "Html.Default.htmlPrefix";
                return AppType.ResourceProvider.StringFromFile(path, true, true);
            }
        }
    }
}
