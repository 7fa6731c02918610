/*
 * Settings setup that loads from the global table cache's userSettings key-value table for the
 * current operating system store.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.Calculator.Core.SpecificSettingsSetup
{
	internal class GlobalStoreSetup : SettingsSetupType
	{
		public override void Setup(Settings s)
		{
			var store = WJOperatingSystem.Current;
			var table = TableCache.Global.GetKeyValueTable("userSettings", store);
			s.LoadFromTable(table, true);
		}
	}
}
