namespace Zenmerio.Common
{
    public enum CommonPurchaseState
    {
        Unknown,
        Purchased,
        NotPurchased,
        Invalid,
        /// <summary>
        /// Product is valid but whether it was bought is not yet known.
        /// </summary>
        ValidButPurchaseStatusUnknown,
        /// <summary>
        /// The purchase, or the query of it, failed: not bought.
        /// </summary>
        PurchaseFailed
    }
}
