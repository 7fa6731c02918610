namespace Zenmerio.Common
{
	public interface IHideSystemKeyboard
	{
		/// <summary>
		/// Hides the system keyboard if this object shows it; returns whether it tried.
		/// </summary>
		bool TryHideSystemKeyboard();
	}
}
