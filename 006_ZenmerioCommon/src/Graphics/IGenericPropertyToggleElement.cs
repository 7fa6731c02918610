using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Designed for toggles that use a bool only to decide their current on/off state:  when the main bool is true, then the toggle is on and when the main bool is false then the toggle is off.
	/// </summary>
	public interface IGenericPropertyToggleElement : IToggleElement
	{
		/// <summary>
		/// Setting the property through its notifier updates the toggle state.
		/// </summary>
		ISettableNotifierProperty<bool> BoolProperty { get; set; }
	}
}
