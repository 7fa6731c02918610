/*
 * Two states recording whether a purchase element has been purchased.
 */
namespace Zenmerio.Common.Graphics.Purchase
{
    public enum AndroidPurchaseElementState
    {
        Purchased,

        NotPurchased
    }
}
