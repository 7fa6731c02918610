namespace Zenmerio.Common.Graphics.Purchase
{
	/// <summary>
	/// Whether the purchase screen offers the product or thanks for it.
	/// </summary>
	public enum GenericPurchaseElementState
	{
		NotPurchased,
		Purchased
	}
}
