/*
 * Runs the settings' table load on an empty key-value table, unlike NoSetup, which does nothing.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.UserData;

namespace Zenmerio.Calculator.Core.SpecificSettingsSetup
{
	internal class LoadFromEmptyTableSetup : SettingsSetupType
	{
		public override void Setup(Settings s)
		{
			s.LoadFromTable(KeyValueTables.Empty(), true);
		}
	}
}
