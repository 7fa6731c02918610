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
		/// f(value) when really is true, else the value itself.
		/// </summary>
		public static T MaybeApply<T>(this T value, System.Func<T, T> f, bool really)
		{
			return really ? f(value) : value;
		}

		/// <summary>
		/// Whether the object is there; a null stops at a breakpoint.
		/// </summary>
		public static bool ReturningNullCheck(this object o)
		{
			return Debugging.CommonDebug.ReturningNullCheck(o);
		}

		/// <summary>
		/// o.ToString(), or backup when o is null or its ToString throws.
		/// </summary>
		public static string ToStringWithBackup(this object o, string backup)
		{
			try
			{
				return o?.ToString() ?? backup;
			}
			catch (System.Exception)
			{
				return backup;
			}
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
