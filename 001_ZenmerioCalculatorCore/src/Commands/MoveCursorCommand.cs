using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Commands
{
	public class MoveCursorCommand : CommandBase<IMoveCursorLeftRightContext>
	{
		public MoveCursorCommand(HorizontalDirection direction)
		{
			Direction = direction;
		}

		private HorizontalDirection Direction 
		{
			get;
			set;
		}

		protected override void Execute(IMoveCursorLeftRightContext context,object data = null)
		{
			if(Direction == HorizontalDirection.Left)
			{
				context.MoveCursorLeft();
			}
			if(Direction == HorizontalDirection.Right)
			{
				context.MoveCursorRight();
			}
			// Notifies the current expression after any move so that views redraw the cursor. A
			// direction other than left or right moves nothing but still notifies.
			context.GetCurrentExpression().Notify();
		}

		//Moving the cursor is not undone.
		public override void UndoImplementation(IMoveCursorLeftRightContext context, object data = null)
		{
		}
	}
}
