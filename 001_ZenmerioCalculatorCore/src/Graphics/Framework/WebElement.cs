/*
 * An element whose content is HTML produced on demand. The body comes from a getter that is called
 * on each request, and GetHTML wraps it in a prefix and a suffix that both start empty. The string
 * constructor captures a fixed string in a getter, and the explicit IHTML.GetHtml routes to
 * GetHTML.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public class WebElement : Element, IHTML
    {
        public WebElement(string html) : this(() => html)
        {
        }

        bool DebugFirstHTML = true;
        public WebElement(Func<string> htmlGetter)
            : base(null)
        {
            HTMLGetter = htmlGetter;
            HTMLPrefix = String.Empty;
            HTMLSuffix = String.Empty;
        }

        public override ElementType GetElementType()
        {
            return ElementType.Web;
        }

        public Func<string> HTMLGetter { get; set; }
        public string HTMLPrefix { get; set; }
        public string HTMLSuffix { get; set; }

        public string GetHTMLBody()
        {
            var htmlGetter = HTMLGetter;
            // The getter runs on every call, so a body that changes between calls is picked up
            // without rebuilding the element.
            var result = htmlGetter();
            return result;
        }

        public string GetHTML()
        {
            var htmlPrefix = HTMLPrefix;
            var htmlBody = GetHTMLBody();
            var htmlSuffix = HTMLSuffix;
            var result = htmlPrefix + htmlBody + htmlSuffix;
            if (DebugFirstHTML)
            {
                DebugFirstHTML = false;
            }
            return result;
        }

        string IHTML.GetHtml()
        {
            return GetHTML();
        }
    }
}
