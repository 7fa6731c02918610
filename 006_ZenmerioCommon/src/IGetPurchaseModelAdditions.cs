/*
 * Extension helpers that fetch the purchase model from an IGetPurchaseModel and read one of its
 * values: the title, product id, thank-you text or description. Each one returns null when
 * GetPurchaseModel gives null.
 */
using System.Collections.Concurrent;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common
{
	public static class IGetPurchaseModelAdditions
	{
		public static string GetTitleViaPM(this IGetPurchaseModel getModel)
		{
			// Only the returned model is null-checked; a null getModel throws here, as in each
			// helper below.
			var pm = getModel.GetPurchaseModel();
			string result = null;
			if (pm != null)
			{
				result = pm.GetTitle();
			}
			return result;
		}

		public static string GetProductIdViaPM(this IGetPurchaseModel getModel)
		{
			var pm = getModel.GetPurchaseModel();
			string result = null;
			if (pm != null)
			{
				result = pm.GetProductId();
			}
			return result;
		}

		public static string GetThankYouStringViaPM(this IGetPurchaseModel getModel)
		{
			var pm = getModel.GetPurchaseModel();
			string result = null;
			if (pm != null)
			{
				result = pm.GetThankYouText();
			}
			return result;
		}

		public static string GetProductDescriptionViaPM(this IGetPurchaseModel getModel)
		{
			var pm = getModel.GetPurchaseModel();
			string result = null;
			if (pm != null)
			{
				result = pm.GetProductDescription();
			}
			return result;
		}
	}
}
