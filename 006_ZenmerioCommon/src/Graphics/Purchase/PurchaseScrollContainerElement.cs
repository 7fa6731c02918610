/*
 * A vertical scroll container whose content element is supplied by the platform app for the given
 * purchase context.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Graphics.Purchase
{
	public class PurchaseScrollContainerElement : ScrollElement<IScrollContentElement>
	{
		public PurchaseScrollContainerElement(IElement parent, IPurchaseScreenContext context) : 
			base(parent, ScrollDirection.Vertical)
		{
			IPlatformApp app = AppEnvironment.PlatformApp;
			this.ContentElement = app.GetPurchaseContentElement(this, context);
		}
	}
}
