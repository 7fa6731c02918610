/*
 * Stores a product id with a purchase state that can be changed after construction; the IsValid
 * extension passes the id, or null when the state itself is null, to IsNonempty.
 */
namespace Zenmerio.Common
{
	public class CommonProductState : ICommonProductState
	{
		string _ProductId;
		CommonPurchaseState _PurchaseState;
		public string GetProductId()
		{
			return _ProductId;
		}

		public CommonPurchaseState GetPurchaseState()
		{
			return _PurchaseState;
		}

		public void SetPurchaseState(CommonPurchaseState value)
		{
			_PurchaseState = value;
		}

		public CommonProductState(string productId, CommonPurchaseState purchaseState)
		{
			_ProductId = productId;
			_PurchaseState = purchaseState;
		}
	}

	public static class ICommonProductStateAdditions
	{
		public static bool IsValid(this ICommonProductState state)
		{
			return (state?.GetProductId()).IsNonempty();
		}
	}
}
