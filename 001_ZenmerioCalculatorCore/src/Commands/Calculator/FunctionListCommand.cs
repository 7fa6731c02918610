/*
 * Opens a function list when `really` is set: it builds a list view model from the context, the
 * source fixed at construction and the context's locally met requirements, then pushes it onto the
 * context. Unlike the other commands here, it requests UndoHandlings.None rather than a snapshot.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class FunctionListCommand : CommandBase<ICurrentExpressionContext>
	{
		public FunctionListCommand(FunctionListSource listSource) { ListSource = listSource; }

		FunctionListSource ListSource { get; set; }

		public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
		{
			if (really)
			{
				var source = ListSource;
				var r = context.LocalMetRequirements;
				var function = FunctionListViewModelFactory.ListContext(context, source, r);
				context.Push(function);
			}
			return true;
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{ return UndoHandlings.None; }
	}
}
