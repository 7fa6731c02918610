/*
 * Supplies the unit converter's setup: a requirement set built from the converter settings, and a
 * factory that builds the model from the raw units tree and the "MyUnits" key-value table.
 */
using Zenmerio.Common;
using Zenmerio.Common.UserData;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.Core.Maths.UnitConverter
{
	internal class UnitConverterModelStatics
	{
		/// <summary>
		/// Adds "more" and "imperial" tags according to the settings. Unit entries are trimmed
		/// against these tags.
		/// </summary>
		public static Requirements MetRequirementsForConverter()
		{
			var requirements = new Requirements();
			var converterSettings = GlobalCalculatorSettings.G.ConverterSettings;
			if(converterSettings.MoreUnits)
			{
				requirements.Add("more");
			}
			if(converterSettings.ImperialUnits)
			{
				requirements.Add("imperial");
			}
			return requirements;
		}

		public static UnitConverterModel FromDisk()
		{
			var converterArray = TreeImports.RawUnitsArrayNode;
			var kvTable = Zenmerio.DataLayer.UserData.TableCache.Global.GetKeyValueTable("MyUnits", WJOperatingSystem.Current,true);
			var model = new UnitConverterModel(converterArray, kvTable);
			return model;
		}
	}
}
