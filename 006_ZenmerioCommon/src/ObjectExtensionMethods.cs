namespace Zenmerio.Common
{
	public static class ObjectExtensionMethods
	{
		public static bool IsNonNull(this object o)
		{
			return o != null;
		}

		public static bool IsNull(this object o)
		{
			return o == null;
		}

		/// <summary>
		/// Null by reference, whatever the type's own equality says.
		/// </summary>
		public static bool IsNullReference(this object o)
		{
			return ReferenceEquals(o, null);
		}

		/// <summary>
		/// Whether the object is there; a null stops at a breakpoint.
		/// </summary>
		public static bool ReturningNullCheck(this object o)
		{
			return Debugging.CommonDebug.ReturningNullCheck(o);
		}

		/// <summary>
		/// The value as an int (a whole number, or text of one, such as a SQLite column value);
		/// defaultValue for null or anything else.
		/// </summary>
		public static int TryParse(this object o, int defaultValue)
		{
			switch (o)
			{
				case int i:
					return i;
				case long l when l >= int.MinValue && l <= int.MaxValue:
					return (int)l;
				case string text when int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int parsed):
					return parsed;
				default:
					return defaultValue;
			}
		}
	}
}
