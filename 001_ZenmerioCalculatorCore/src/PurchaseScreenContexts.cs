/*
 * Creates a purchase screen from a model cast with as to IGetPurchaseModel.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	public static class PurchaseScreenContexts
	{
		public static PurchaseScreenContext Create(IPurchaseModel model)
		{
			return new PurchaseScreenContext(model as IGetPurchaseModel);
		}
	}
}
