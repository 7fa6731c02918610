/*
 * An element of Web type that presents a page model. Its HTML, trusted flag and base URL are read
 * straight from Model on each call, so Model must be set before any of them is used.
 */
#region
using System.Drawing;
#endregion
namespace Zenmerio.Common.Graphics
{
    public class WebElement : Element, IWebElement
    {
        public WebScreenModel Model { get; set; }

        public override ElementType GetElementType()
        {
            return ElementType.Web;
        }
        public string GetHtml()
        {
            return Model.GetHtml();
        }

        public WebElement(IElement parent, WebScreenModel model) : base(parent)
        {
            Model = model;
        }

        public bool TrustedSource() { return Model.TrustedSource; }
        public string GetBaseUrlString() { return Model.GetBaseUrlString(); }
    }

}
