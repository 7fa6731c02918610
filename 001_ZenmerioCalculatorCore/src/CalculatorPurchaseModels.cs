/*
 * Builds purchase models for the calculator's in-app products. ProUpgrade wraps
 * PurchaseModels.Default with an action that turns on the pro calculator. ReferenceUpgradeForName
 * maps a user-facing name to a product id and gets or registers a ReferencePurchaseModel keyed by
 * that id. It then sets the model's purchase state from the operating system's upgrade state.
 */
using System;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Model.ReferenceEditor;

namespace Zenmerio.Calculator.Core
{
	public static class CalculatorPurchaseModels
	{
		static void _PerformProUpgrade()
		{
			CalculatorFamilyAppType.SetProCalculator(true);
		}

		public static PurchaseModel ProUpgrade(string productId)
		{
			Action action = () => _PerformProUpgrade();
			var result = PurchaseModels.Default("Pro Upgrade", productId, action);
			// Default can return null, so the description path is set only when a model came back.
			if (result != null)
			{
				result.ProductDescriptionPath = "Text.PaidVersion.txt";
			}
			return result;
		}

		static ReferencePurchaseModel ReferenceUpgrade(string title, string productId, string metaPath)
		{
			// The state is created on each call and captured by the factory, so it reaches a model
			// only if GetOrAdd invokes func; the description and meta paths below are set on every
			// call.
			var productState = new CommonProductState(productId, CommonPurchaseState.PurchaseFailed);
			Func<ReferencePurchaseModel> func = () =>
				{
					return new ReferencePurchaseModel(productState, title, "Thank you for purchasing the " + title, metaPath);
				};
			var result = PurchaseModels.GetOrAdd<ReferencePurchaseModel>(productId, func);
			result.ProductDescriptionPath = "Text.SpecialRelativity.txt";
			result.MetaFilePath = metaPath;
			return result;
		}

		public static ReferencePurchaseModel ReferenceUpgradeForName(string nameForUser)
		{
			ReferencePurchaseModel result = null;
			var productIdString = CalculatorReferenceFunctions.Current.GetPurchaseForName(nameForUser);
			// When no product id is found for the name, no model is created and null is returned.
			if (productIdString.IsNonempty())
			{
				var purchaseState = WJOperatingSystem.Current.GetUpgradeState(productIdString);
				var metaPath = "Json.SpecialRelativityMeta.json";
				result = ReferenceUpgrade(nameForUser, productIdString, metaPath);
				// True marks the model Purchased, Indeterminate stops at a debug breakpoint and
				// leaves the state as is, False falls through to set PurchaseFailed, and any other
				// value returns the model unchanged.
				switch (purchaseState)
				{
					case FuzzyBool.True:
						result.SetPurchaseState(CommonPurchaseState.Purchased);
						return result;
					case FuzzyBool.Indeterminate:
						CommonDebug.BreakPoint("Huh?");
						return result;
					case FuzzyBool.False:
						break;
					default:
						return result;
				}
				result.SetPurchaseState(CommonPurchaseState.PurchaseFailed);
			}
			return result;
		}
	}
}
