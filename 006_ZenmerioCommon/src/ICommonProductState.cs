/*
 * Product id with a purchase state that can be read and set.
 */
namespace Zenmerio.Common
{
    public interface ICommonProductState
    {
        string GetProductId();
        CommonPurchaseState GetPurchaseState();
        void SetPurchaseState(CommonPurchaseState value);
    }
}
