/*
 * Keeps a style's PCLFont in the object dictionary under KeyFor of the calling property's name;
 * setting null removes the entry.
 */
using System.Runtime.CompilerServices;

namespace Zenmerio.Common
{
	/// <summary>
	/// The font of a style, kept beside the encodable attributes.
	/// </summary>
	public abstract partial class AttributeDictionaryOwner
	{
		protected PCLFont HandleGetFont([CallerMemberName] string propertyName = null)
		{
			object font;
			_ObjectDictionary.TryGetValue(KeyFor(propertyName), out font);
			// A missing key, or a stored value that is not a PCLFont, reads as null.
			return font as PCLFont;
		}

		protected void HandleSetFont(PCLFont value, [CallerMemberName] string propertyName = null)
		{
			var key = KeyFor(propertyName);
			if (value == null)
			{
				_ObjectDictionary.Remove(key);
			}
			else
			{
				_ObjectDictionary[key] = value;
			}
		}
	}
}
