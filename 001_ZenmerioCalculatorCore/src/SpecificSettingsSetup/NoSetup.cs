/*
 * Settings setup whose Setup leaves the settings untouched.
 */
namespace Zenmerio.Calculator.Core.SpecificSettingsSetup
{
	internal class NoSetup : SettingsSetupType
	{
		public override void Setup(Settings s)
		{
		}
	}
}
