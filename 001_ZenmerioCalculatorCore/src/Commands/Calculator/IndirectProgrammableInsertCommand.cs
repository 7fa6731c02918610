/*
 * Inserts whatever string is programmed onto a named key. The key name is looked up through the
 * window model's lookups, and a string that is found is passed to a programmable-insert command
 * run with ExecuteAndUpdate.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class IndirectProgrammableInsertCommand : CommandBase<ICurrentExpressionContext>
	{
		public string KeypressName {get;set;}

		public string ProgrammedString( IGetWindowModel context )
		{
			var keypressName = KeypressName;
			return context.GetLookupsViaWM().ProgrammedCommandForKeypress(keypressName);
		}

		public IndirectProgrammableInsertCommand(string keypressName)
		{	KeypressName = keypressName; }

		public override bool DoExecute( ICurrentExpressionContext context, object data, bool really )
		{
			var retval = false;
			var progammedSomething = ProgrammedString(context);
			// A null lookup returns false even on a dry run; only a string that is found yields
			// true.
			if ( progammedSomething != null )
			{
				if ( really )
				{
					var insertCommand =
						CalculatorCommands.ProgrammableInsert(progammedSomething);
					insertCommand.ExecuteAndUpdate(context);
				}
				retval = true;
			}
			return retval;
		}

		public override UndoHandling GetUndoHandling( IActionContext target )
		{	return UndoHandlings.Snapshot; }
	}
}
