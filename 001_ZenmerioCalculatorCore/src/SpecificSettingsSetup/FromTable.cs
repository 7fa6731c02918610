/*
 * Settings setup that loads settings from a table returned by a supplied function.
 */
using System;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.UserData;

namespace Zenmerio.Calculator.Core.SpecificSettingsSetup
{
	internal class FromTable : SettingsSetupType
	{
		public Func<KeyValueTable> LoadTable { get; set; }

		public FromTable(Func<KeyValueTable> table)
		{
			LoadTable = table;
		}

		public override void Setup(Settings s)
		{
			// The table is fetched on each Setup call, not at construction.
			var table = LoadTable();
			s.LoadFromTable(table, true);
		}
	}
}
