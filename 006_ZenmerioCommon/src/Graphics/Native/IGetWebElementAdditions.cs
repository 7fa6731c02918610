namespace Zenmerio.Common.Graphics.Native {
    using Text;

    public static class IGetWebElementAdditions {
        public static string GetHtmlFromModel(this IGetWebElement getWeb) {
            return getWeb.GetWebElement().GetHtml();
        }
    }
}
