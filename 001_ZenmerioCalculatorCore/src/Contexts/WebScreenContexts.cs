/*
 * Factory methods that turn web screen models, bundled HTML resources and reference pages into
 * WebScreenContext objects. Resource pages get the generic CSS path, prefix and suffix. Reference
 * child pages use the calculator's reference prefix and suffix, and may take their title from a
 * leading HTML comment.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using System;
using System.IO;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Contexts
{
    using Zenmerio.Model.ReferenceEditor;

    public static class WebScreenContexts
    {
        #region Web screen models to web screen contexts

        public static WebScreenContext FromModel(WebScreenModel model, Func<String[]> titlesGetter)
        {
            return new WebScreenContext(titlesGetter, model);
        }

        /// <summary>
        /// The params array is captured by the lambda, so every title request returns that same
        /// array.
        /// </summary>
        public static WebScreenContext FromModel(WebScreenModel model, params String[] possibleTitles)
        {
            return FromModel(model, () => possibleTitles);
        }

        public static WebScreenContext ContributeMathrefContext()
        {
            var provider = AppType.Current.GetCalculatorResourceProvider();
            var result = FromResourceFile("Html.MathReferenceEditor.html", provider, "Math Reference Editor");
            return result;
        }
        #endregion

        #region Serial models to web screen contexts

        public static WebScreenContext FromResourceFile(String path, ResourceProvider provider, params String[] possibleTitles)
        {
            // The file is read only when the getter runs; a missing file gives the fixed apology
            // text in place of the page.
            Func<String> getter = () => provider.SafeStringFromFile(path, "Oops, a file seems to be missing. Sorry about that!");

            var cssPath = WJOperatingSystem.Current.GenericCssPath();
            var htmlPrefix = WebScreenModels.GenericHtmlPrefix;
            var htmlSuffix = WebScreenModels.GenericHtmlSuffix;
            var model = WebScreenModels.FromGetters(getter, null, cssPath, htmlPrefix, htmlSuffix);
            return FromModel(model, possibleTitles);
        }

        #endregion

        #region Child Message

        internal static WebScreenContext ChildWebScreenContext(
            ReferenceContext parent,
            ReferenceMetaModel meta,
            String title,
            String id,
            String html,
            bool trusted = true)
        {
            var tempString = Path.Combine(meta.ResourcePath, id + ".html").RemovePrefix("/").RemovePrefix("file:///");


            var fileRelativePath = "file:///" + tempString;


            String titleOverride = null;
            // A page that starts with an HTML comment uses the comment text as its title, and the
            // comment is cut from the HTML.
            if (html != null && html.StartsWithInvariant("<!--"))
            {
                var tempIndex2 = html.IndexOfInvariant("-->");
                // The substring length is the index of the closing marker minus the opening
                // marker's length. For example, "<!--Sine-->body" has "-->" at 8, giving length 4,
                // title "Sine" and HTML "body".
                var tempIndex1 = tempIndex2 - "<!--".Length;
                titleOverride = html.Substring("<!--".Length, tempIndex1);

                html = html.Substring(tempIndex2 + "-->".Length);
            }


            WebScreenContext result = null;
            // A context is built only when ReturningNullCheck accepts the html; otherwise the
            // result stays null.
            if (CommonDebug.ReturningNullCheck(html))
            {
                var prefix = CalculatorScreenContexts.ReferenceHtmlPrefix;
                var suffix = CalculatorScreenContexts.ReferenceHtmlSuffix;

                //escape path
                var escapedPath = Uri.EscapeUriString(fileRelativePath);
                var model = WebScreenModels.FromStrings(html, escapedPath, null, prefix, suffix, trusted);
                // With an override, the comment title is listed before the given title.
                if (titleOverride == null)
                    result = FromModel(model, title);
                else
                    result = FromModel(model, titleOverride, title);
            }

            return result;
        }

        #endregion
    }
}
