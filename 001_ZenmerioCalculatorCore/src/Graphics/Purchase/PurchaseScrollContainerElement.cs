/*
 * Vertical scroll container holding a PurchaseElement. The element's state is read from the
 * pro-version setting once, in the constructor, and this class does not rebuild the content if the
 * setting changes later.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics.Purchase
{
	public class PurchaseScrollContainerElement : ScrollElement<PurchaseElement>
	{
		public PurchaseScrollContainerElement() : base(ScrollDirection.Vertical)
		{
			bool purchased = Settings.S.IsProVersion;

			PurchaseElement.PurchaseElementState state = purchased
				? PurchaseElement.PurchaseElementState.Purchased
				: PurchaseElement.PurchaseElementState.NotPurchased;

			this.ContentElement = new PurchaseElement(state);
		}
	}
}
