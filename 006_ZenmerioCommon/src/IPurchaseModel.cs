/*
 * Purchasable product with a title, a description, thank-you text and a delivery step.
 */
namespace Zenmerio.Common
{
    public interface IPurchaseModel : ICommonProductState
    {
        string GetThankYouText ();
        string GetTitle();
        string GetProductDescription();
        void DeliverPurchase();
    }
}
