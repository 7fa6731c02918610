namespace Zenmerio.Common
{
	public static class GenericAttributeAdditions
	{
		/// <summary>
		/// Two nulls are equal. Deep compares the values all the way down; otherwise only the same
		/// object is equal.
		/// </summary>
		public static bool AttributesAreEqual(GenericAttribute a, GenericAttribute b, bool deep)
		{
			if (ReferenceEquals(a, b))
			{
				return true;
			}
			if (a == null || b == null || !deep)
			{
				return false;
			}
			return a.EqualsAttribute(b);
		}

		public static bool IsNullOrEmptyStringAttribute(this GenericAttribute attribute)
		{
			return attribute == null || (attribute is StringAttribute && string.IsNullOrEmpty(attribute.PayloadString()));
		}
	}
}
