using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * Some domain objects move the cursor up and down.  
	 */
	public interface IMoveUpDown
	{
		/**
		 * User has pressed up button or up keyboard arrow
		 * @return Whether the press changed the field
		 */
		bool MoveUp ();

		/**
		 * User has pressed down button or down keyboard arrow
		 * @return Whether the press changed the field
		 */
		bool MoveDown ();
	}
}
