/*
 * Keeps a static registry of purchase models keyed by product id, and models a purchasable
 * product: its title, thank-you text, description and purchase state. PurchaseModels.Default and
 * GetOrAdd make one id map to one stored model. Delivering a purchase runs the product's delivery
 * action, persists the upgrade state as true and posts an UpgradePurchased notification.
 */
using System.Collections.Generic;
using System;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common
{
	public class PurchaseModels
	{
		private static PurchaseModel CreateDefault(string title, string productId, Action deliveryAction, CommonPurchaseState purchaseState)
		{
			string thankYou = "Thank you for purchasing the " + title;

			return new PurchaseModel(
				new CommonProductState(productId, purchaseState), title, thankYou, deliveryAction);
		}

		public static System.Collections.Concurrent.ConcurrentDictionary<string, IPurchaseModel> AllPurchaseModels { get; set; } = new System.Collections.Concurrent.ConcurrentDictionary<string, IPurchaseModel>();

		public static T GetOrAdd<T>(string productId, Func<T> create)
			where T : class, IPurchaseModel
		{
			// Returns the stored model when the id exists and ignores create; if that model is not
			// a T, the cast gives null. Under concurrent calls, create may run more than once, but
			// only one result is stored.
			return AllPurchaseModels.GetOrAdd(productId, str => create()) as T;
		}

		public static T GetOrAdd<T>(string productId, Func<string, T> create)
			where T : class, IPurchaseModel
		{
			return AllPurchaseModels.GetOrAdd(productId, str => create(str)) as T;
		}

		public static PurchaseModel Default(string title, string productId, Action deliveryAction, CommonPurchaseState purchaseState = CommonPurchaseState.Unknown)
		{
			PurchaseModel r = null;
			// A null id would make the dictionary throw, so null is returned instead.
			if (productId != null)
			{
				// The title, action and state are used only the first time an id is seen; later
				// calls return the first model unchanged.
				r = GetOrAdd<PurchaseModel>(productId, theId => CreateDefault(title, theId, deliveryAction, purchaseState));
			}
			return r;
		}
	}

	public class PurchaseModel : IPurchaseModel, ICommonProductState, IGetPurchaseModel
	{
		string _ThankYouText { get; set; }
		string _Title { get; set; }

		CommonProductState _ProductState { get; set; }

		public string ProductDescriptionPath { get; set; }

		string _ProductDescription { get; set; }

		protected virtual string LoadProUpgradeProductDescription()
		{
			string result = "";
			var path = this.ProductDescriptionPath;
			// Without a path the description is the empty string, which is then cached like a
			// loaded one.
			if (path != null)
			{
				result = AppType.ResourceProvider.StringFromFile(path, true, true);
			}
			return result;
		}

		public string ProductDescription
		{
			get
			{
				// Loads once and caches the result; setting ProductDescription to null makes the
				// next read load again.
				if (_ProductDescription == null)
				{
					_ProductDescription = LoadProUpgradeProductDescription();
				}
				return _ProductDescription;
			}
			set
			{
				_ProductDescription = value;
			}
		}

		public string GetProductDescription()
		{
			return ProductDescription;
		}

		public IPurchaseModel GetPurchaseModel()
		{
			return this;
		}

		public string GetProductId()
		{
			return _ProductState.GetProductId();
		}

		public string GetThankYouText()
		{
			return _ThankYouText;
		}

		public string GetTitle()
		{
			return _Title;
		}

		public static void DeliverPurchase(string productId)
		{
			// Ids with no registered model are ignored.
			var model = PurchaseModels.AllPurchaseModels.GetValueOrDefault(productId);
			if (model != null)
			{
				model.DeliverPurchase();
			}
		}

		Action _PurchaseDeliveryAction { get; set; }

		public void DeliverPurchase()
		{
			var productId = GetProductId();
			// Do all the purchase delivery business (unlocking items, etc)
			if (_PurchaseDeliveryAction.ReturningNullCheck())
			{
				_PurchaseDeliveryAction();
			}
			// Runs after the delivery action; the notification is then posted with this model as
			// sender.
			WJOperatingSystem.Current.PersistUpgradeState(productId, true);
			WJNotificationCenter.DefaultCenter.Post(NotificationKey.UpgradePurchased, this, null, false);
		}

		public CommonPurchaseState GetPurchaseState()
		{
			return _ProductState.GetPurchaseState();
		}

		public void SetPurchaseState(CommonPurchaseState value)
		{
			_ProductState.SetPurchaseState(value);
		}

		internal protected PurchaseModel(CommonProductState productState, string title, string thankYouText, Action delivery)
		{
			_Title = title;
			_ProductState = productState;
			_ThankYouText = thankYouText;
			_PurchaseDeliveryAction = delivery;
		}
	}

	public static class ScreenExtrasAdditions
	{
		public static ThicknessF GetFrontEndAccessoryPadding(this ScreenExtras extras, Graphics.ListView.IListItem item)
		{
			// A null item is padded as AccessoryType.None.
			var accessory = item?.GetAccessoryType() ?? Graphics.ListView.AccessoryType.None;
			return extras.GetAccessoryPadding(accessory);
		}
	}
}
