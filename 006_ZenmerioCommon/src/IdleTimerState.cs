/*
 * Idle timer setting: enabled, disabled, or dependent on power.
 */
namespace Zenmerio.Common
{
	public enum IdleTimerState 
	{
		Enabled, 
		Disabled,
		DependsOnPower
	}
}
