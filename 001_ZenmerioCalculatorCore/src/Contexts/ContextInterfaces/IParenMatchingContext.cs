using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * A context which updates the right paren key based on what the cursor is inside/around, i.e. its value
	 */
	public interface IParenMatchingContext
	{
		#region Keyboard updates
		/// <summary>
		/// state is one of RightParen, Equals or Smiley.
		/// </summary>
		void UpdateEqualsRightParenKey (EqualsRightParenKeyState state);
		#endregion
	}
}
