using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using MathNet.Numerics.LinearAlgebra.Double;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using ContextInterfaces = Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	public class PreviousFieldCommand : CommandBase<INextPrevious>
	{
		public PreviousFieldCommand ()
		{
		}

		protected override void Execute(INextPrevious context, object data = null)
		{	
			// Which field becomes current is decided by the context.
			context.PreviousField();
		}
	}
}
