/*
 * Command that tells a context to show more (true) or less (false), with the choice fixed at
 * construction.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class ShowMoreLessCommand : CommandBase<IShowMoreLessActionContext>
	{
		public bool More { get; set; }

		public ShowMoreLessCommand(bool more)
		{
			More = more;
		}

		/// <summary>
		/// ShowMore runs only when really is true. The check always reports success, and nothing
		/// goes into undo history.
		/// </summary>
		public override bool DoExecute(IShowMoreLessActionContext context, object data, bool really)
		{
			if (really)
			{
				bool doMore = More;
				context.ShowMore(doMore);
			}
			return true;
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
