/*
 * Supplies the purchase model to use.
 */
namespace Zenmerio.Common
{
    public interface IGetPurchaseModel
    {
        IPurchaseModel GetPurchaseModel();
    }
}
