/*
 * Command run against a context: CanExecute checks it, ExecuteAndUpdate runs it, Undo reverses it;
 * data defaults to null.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	public interface ICommand<TContext>
		where TContext : IActionContext
	{
		bool CanExecute (TContext context, object data = null);

		void ExecuteAndUpdate (TContext context, object data = null);

		void Undo (TContext context, object data = null);
	}
}
