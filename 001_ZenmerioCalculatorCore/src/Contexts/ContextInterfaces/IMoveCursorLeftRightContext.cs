using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * Allows for arbitrary cursor movement and stores info about previous and 
	 */
	public interface IMoveCursorLeftRightContext :  ICurrentExpressionContext, IActionContext, IContext
	{
		/**
		 * User has tapped left arrow key
		 */
		bool MoveCursorLeft ();

		/**
		 * User has tapped right arrow key
		 */
		bool MoveCursorRight ();
	}
}
