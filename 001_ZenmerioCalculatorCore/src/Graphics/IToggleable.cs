using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	 * An element whose state may be toggled.
	 */
	public interface IToggleable
	{
		bool GetOn ();

		/// <summary>
		/// Kept separate from SetOn, which must have no side effects; nowOn is the new state.
		/// </summary>
		void WasToggled (bool nowOn);

		/**
		 * User has expressed a change in state from on to off, or from off to on, or a non-change.
		 * Do not do side effects.
		 */
		void SetOn (bool nowOn);
	}
}
