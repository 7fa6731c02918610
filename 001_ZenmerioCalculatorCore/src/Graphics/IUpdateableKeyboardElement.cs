using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	 * An element (element = UI frontend element reference counterpart) which can receive updates to its keys.
	 */
	public interface IUpdateableKeyboardElement
	{
		#region Updates from model
		/// <summary>
		/// state is one of RightParen, Equals or Smiley.
		/// </summary>
		void UpdateRightParenKey (EqualsRightParenKeyState state);

		/**
		 * Updates the E key state.  Passes it along to the KeyboardView.
		 */
		void UpdateEKey (EKeyState state);

		/**
		 * Alerts the key programmer to the selected operator key.
		 */
		void UpdateOperatorKeys (ProgrammingType state);

		/// <summary>
		/// Both show methods pair with RemoveProgrammingOverlay, which takes no argument.
		/// </summary>
		void ShowProgrammingOverlay (string programString);

		void ShowDeprogrammingOverlay();

		void RemoveProgrammingOverlay();
		#endregion
	}
}
