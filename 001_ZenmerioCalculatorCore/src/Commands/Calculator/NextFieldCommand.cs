/*
 * Moves focus to the next field of an INextPrevious context as a command that leaves no undo
 * record.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using MathNet.Numerics.LinearAlgebra.Double;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using ContextInterfaces = Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	public class NextFieldCommand : CommandBase<INextPrevious>
	{
		public NextFieldCommand ()
		{
		}

		public override bool DoExecute(INextPrevious context, object data, bool really)
		{	
			// A call with really false only asks whether the command can run, so it answers true
			// without moving anything.
			if (!really)
			{
				return true;
			}
			context.NextField();
			return true;
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			// Changing fields is left out of the undo history.
			return UndoHandlings.None;
		}
	}
}
