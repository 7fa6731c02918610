/*
 * Adds helper methods for the platform app and the expression store. An upgrade is available when
 * a pro purchase model exists for the app's upgrade name, and an upgrade is possible only when it
 * is available and the app is not already the pro calculator.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;
using Zenmerio.Common.ListPick;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core
{
	public static class PlatformCalculatorAppConvenience
	{
		/// <summary>
		/// Fetches the equations of one expression type from the store, with the store's extra flag
		/// set to true.
		/// </summary>
		internal static List<UserEquation> EquationsForExpressionType(this IGetExpressionStore helper, UserExpressionType mode)
		{
			return helper.GetExpressionStore().EquationsForUserExpressionType(mode, true);
		}
		public static bool HasProUpgrade(this IPlatformCalculatorApp app)
		{
			return app.GetProUpgradePurchaseModel() != null;
		}
		public static bool GetCouldProUpgrade(this IPlatformCalculatorApp app)
		{
			bool could = false;

			if (app.HasProUpgrade())
			{
				if (!CalculatorAppEnvironment.IsProCalculator())
					could = true;
			}
			return could;
		}
		public static IPurchaseModel GetProUpgradePurchaseModel(this IPlatformCalculatorApp app)
		{
			return CalculatorPurchaseModels.ProUpgrade(app.GetProUpgradeName());
		}
	}
}
