namespace Zenmerio.Common
{
	public static class FuzzyBoolAdditions
	{
		/// <summary>
		/// True and False swap; Maybe stays Maybe.
		/// </summary>
		public static FuzzyBool Not(this FuzzyBool value)
		{
			switch (value)
			{
				case FuzzyBool.True:
					return FuzzyBool.False;
				case FuzzyBool.False:
					return FuzzyBool.True;
				default:
					return FuzzyBool.Maybe;
			}
		}

		public static bool IsMaybe(this FuzzyBool value)
		{
			return value == FuzzyBool.Maybe;
		}

		/// <summary>
		/// False or Maybe.
		/// </summary>
		public static bool CouldBeFalse(this FuzzyBool value)
		{
			return value != FuzzyBool.True;
		}

		/// <summary>
		/// Only True counts; Maybe does not.
		/// </summary>
		public static bool IsTrue(this FuzzyBool value)
		{
			return value == FuzzyBool.True;
		}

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
	
		/// <summary>
		/// The value when it is known, else defaultValue.
		/// </summary>
		public static bool FirstKnown(this FuzzyBool value, bool defaultValue)
		{
			switch (value)
			{
				case FuzzyBool.True:
					return true;
				case FuzzyBool.False:
					return false;
				default:
					return defaultValue;
			}
		}

		/// <summary>
		/// True or Maybe.
		/// </summary>
		public static bool CouldBeTrue(this FuzzyBool value)
		{
			return value != FuzzyBool.False;
		}

		/// <summary>
		/// True when either is True, False when both are False, else Maybe.
		/// </summary>
		public static FuzzyBool Or(this FuzzyBool a, FuzzyBool b)
		{
			if (a == FuzzyBool.True || b == FuzzyBool.True)
			{
				return FuzzyBool.True;
			}
			if (a == FuzzyBool.False && b == FuzzyBool.False)
			{
				return FuzzyBool.False;
			}
			return FuzzyBool.Maybe;
		}

		/// <summary>
		/// "true"/"false" in any case, and "1"/"0"; Maybe for null or other text.
		/// </summary>
		public static FuzzyBool TryParseQ(string text)
		{
			switch (text?.Trim().ToLowerInvariant())
			{
				case "true":
				case "1":
					return FuzzyBool.True;
				case "false":
				case "0":
					return FuzzyBool.False;
				default:
					return FuzzyBool.Maybe;
			}
		}
	}
}
