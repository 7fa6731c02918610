namespace Zenmerio.Common
{
	public static class FuzzyBoolAdditions
	{
		public static FuzzyBool FromBool(bool value)
		{
			return value ? FuzzyBool.True : FuzzyBool.False;
		}

		/// <summary>
		/// The first value that is not Maybe; Maybe when all are.
		/// </summary>
		public static FuzzyBool FirstKnown(params FuzzyBool[] values)
		{
			foreach (var value in values)
			{
				if (value != FuzzyBool.Maybe)
				{
					return value;
				}
			}
			return FuzzyBool.Maybe;
		}
	}
}
