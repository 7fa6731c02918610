/*
 * Defines two commands that move up or down in an IMoveUpDownContext and then notify the current
 * expression. They override Execute instead of DoExecute and give no undo handling of their own.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Commands
{
	public class MoveUpCommand : CommandBase<IMoveUpDownContext>
	{
		public MoveUpCommand()
		{
		}

		/// <summary>
		/// Moves first and notifies second, so the notify runs after the move.
		/// </summary>
		protected override void Execute(IMoveUpDownContext context,object data = null)
		{
			context.MoveUp();
			context.GetCurrentExpression().Notify();
		}
	}

	public class MoveDownCommand : CommandBase<IMoveUpDownContext>
	{
		public MoveDownCommand()
		{
		}

		protected override void Execute(IMoveUpDownContext context,object data = null)
		{
			context.MoveDown();
			context.GetCurrentExpression().Notify();
		}
	}
}
