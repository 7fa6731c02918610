using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common 
{
	/// <summary>
	/// Lets an object substitute its own number display settings for the raw ones.
	/// </summary>
	public interface IOverrideNumberDisplaySettings {
		//Returns a setting to use for display
		NumberDisplaySettings OverrideSettings(NumberDisplaySettings rawSettings);
	}
}
