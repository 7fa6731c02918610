using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * An object which responds to presses of the right panel button.
	 */
	public interface IRightButtonListener
	{
		#region Panel events
		/// <summary>
		/// IScreenContext extends this, so every screen context must handle the press.
		/// </summary>
		void RightButtonPressed ();
		#endregion
	}
}
