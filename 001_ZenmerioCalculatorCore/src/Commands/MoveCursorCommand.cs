/*
 * Moves the text cursor one step left or right inside the current expression and then notifies
 * that expression. The direction is fixed when the command is built, and cursor moves are not
 * recorded for undo.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
	public class MoveCursorCommand : CommandBase<IMoveCursorLeftRightContext>
	{
		public MoveCursorCommand(HorizontalDirection direction)
		{
			Direction = direction;
		}

		/// <summary>
		/// It is private and set only in the constructor, so each instance always moves in one
		/// direction.
		/// </summary>
		private HorizontalDirection Direction 
		{
			get;
			set;
		}

		public override bool DoExecute(IMoveCursorLeftRightContext context, object data, bool really)
		{
			if (!really)
			{
				return true;
			}
			// The two checks are separate ifs. A value other than Left or Right moves nothing but
			// still reaches the notify call.
			if(Direction == HorizontalDirection.Left)
			{
				context.MoveCursorLeft();
			}
			if(Direction == HorizontalDirection.Right)
			{
				context.MoveCursorRight();
			}
			// Notifies the current expression after the move.
			context.GetCurrentExpression().Notify();
			return true;
		}

		//Moving the cursor is not undone.
		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
