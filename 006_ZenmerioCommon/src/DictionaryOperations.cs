/*
 * Factory methods for the standard operations; each call returns a new instance, so a check always
 * starts with Result true.
 */
using Zenmerio.Common.UserData;

namespace Zenmerio.Common
{
	public static class DictionaryOperations
	{
		public static DictionaryOperation Load(IFlexibleDictionary target) => new UserData.KeyValueOps.Load(target);

		public static DictionaryOperation Save(IFlexibleDictionary target) => new UserData.KeyValueOps.Save(target, false);

		public static DictionaryOperation CheckIfDefaultState() => new CheckIfDefaultState();
	}
}
