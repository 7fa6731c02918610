namespace Zenmerio.Common.Graphics
{
	public interface IToggleable
	{
		/// <summary>
		/// Returns whether the toggle is currently on.
		/// </summary>
		bool GetOn();

		/// <summary>
		/// Set the on state, with sideEffects saying whether to run the side effects of the change.
		/// </summary>
		void SetOn(bool nowOn, bool sideEffects);
	}
}
