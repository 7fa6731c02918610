/*
 * Loads settings from an empty key-value table, then decrements the settings' load count.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.UserData;

namespace Zenmerio.Calculator.Core.SpecificSettingsSetup
{
	internal class LoadButSayWeDidntLoad : SettingsSetupType
	{
		public override void Setup(Settings s)
		{
			s.LoadFromTable(KeyValueTables.Empty(), true);
			s.DecrementLoadCount();
		}
	}
}
