using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * Some domain objects move the cursor left and right in fields 
	 * (e.g. DataList items move in the AddData field).
	 * serve the purpose of a main interface like the TreeUIState.
	 * 
	 * Some domain objects move the cursor left and right within a tree (e.g. calculator, equations).
	 * 
	 * Some domain objects don't move the cursor left and right at all (e.g. settings view, which has no focussable
	 * elements).
	 * 
	 * You can have more than two states - up/down navigation in the future, perhaps.
	 * This interface is used on contexts (which should not host methods)
	 */
	public interface IMoveFieldLeftRight
	{
		/**
		 * User has pressed left button or left keyboard arrow
		 * @return Whether the press changed the field
		 */
		bool MoveFieldLeft ();

		/**
		 * User has pressed right button or right keyboard arrow
		 * @return Whether the press changed the field
		 */
		bool MoveFieldRight ();
	}
}
