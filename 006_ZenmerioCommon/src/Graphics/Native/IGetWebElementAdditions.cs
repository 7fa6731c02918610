/*
 * Returns the HTML of the web element obtained from the source.
 */
namespace Zenmerio.Common.Graphics.Native {

    public static class IGetWebElementAdditions {
        public static string GetHtmlFromModel(this IGetWebElement getWeb) {
            return getWeb.GetWebElement().GetHtml();
        }
    }
}
