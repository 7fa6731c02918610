using Zenmerio.Common;
using Zenmerio.Calculator.Resources;


namespace Zenmerio.Calculator.Core.Expressions
{
	public static class UserExpressionStoreConstants
	{
		/// <summary>
		/// Returns how many saved expressions of the given type are allowed. Pro, forced Pro or
		/// test runs get 20 for functions and constants and 9 for other types; the free edition
		/// gets 4.
		/// </summary>
		public static int NEquations(
			UserExpressionType expressionType,
			bool forcePro = false)
		{
			if (forcePro ||
				CalculatorAppEnvironment.IsProCalculator() ||
				WJOperatingSystem.Current.IsTest())
			{
				//This is a Pro environment, or we've forced a Pro environment. Grant maximum
				//number of saved expressions.
				return
					expressionType == UserExpressionType.Function ||
					expressionType == UserExpressionType.Constants
					? 20
					: 9;
			}

			//This is a free environment. Grant fewer saved expressions.
			return 4;
		}
	}
}
