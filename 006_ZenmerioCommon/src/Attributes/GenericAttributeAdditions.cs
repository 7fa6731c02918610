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

		/// <summary>
		/// The dictionary a JSON object text holds. Text that does not parse, or holds no object, is
		/// handled as asked and gives null.
		/// </summary>
		public static DictionaryAttribute SerializeAndWrap(this string json, ErrorHandling handling)
		{
			GenericAttribute wrapped;
			try
			{
				wrapped = GenericAttributes.Wrap(Newtonsoft.Json.JsonConvert.DeserializeObject(json));
			}
			catch (System.Exception e)
			{
				handling.HandleException(e);
				return null;
			}
			var dictionary = wrapped as DictionaryAttribute;
			if (dictionary == null)
			{
				handling.HandleError();
			}
			return dictionary;
		}

		public static bool IsNullOrEmptyStringAttribute(this GenericAttribute attribute)
		{
			return attribute == null || (attribute is StringAttribute && string.IsNullOrEmpty(attribute.PayloadString()));
		}
	}
}
