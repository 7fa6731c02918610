/*
 * Handles a double tap of the E key by asking EKeyUpdater for the programmability state. With
 * none, it inserts a big E token through InsertTokenCommand; with CanProgram, it starts key
 * programming from a string; with CanDeprogram, it starts deprogramming. Any other state hits a
 * debug breakpoint and returns false, even on a dry run.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class EKeyDoubleTapCommand : CommandBase<ICurrentExpressionContext>
	{
		void ExecuteE( ICurrentExpressionContext context )
		{
			new InsertTokenCommand(CalculatorTokens.CreateBigEToken())
				.ExecuteAndUpdate(context);
		}

		void ExecuteProgram( IKeyProgrammingActionContext programContext )
		{
			var programmed = EKeyUpdater.GetStringForProgramming ( programContext );
			// Just after an E key press its token sits left of the cursor, so the token one further left is tried.
			if ( programmed == null )
			{
				// The `as` cast together with `?.` turns a missing or non-programmable token into
				// null instead of throwing.
				programmed = ( programContext.GetCurrentExpression ( ).Value.GetTokenToTheLeftOfCursor ( 1 ) as IProgrammable )?.ProgrammingString;
			}
			// If neither source yields a string, the tap does nothing.
			if ( programmed == null ) return;
			programContext.BeginKeyProgramming ( programmed );
		}

		void ExecuteDeprogram( IKeyProgrammingActionContext programContext )
		{
			programContext.BeginKeyDeprogramming ( );
		}

		public override UndoHandling GetUndoHandling( IActionContext target )
		{	return UndoHandlings.Snapshot; }

		public override bool DoExecute( ICurrentExpressionContext context, object data, bool really )
		{
			var retval = true;
			var programContext = context as IKeyProgrammingActionContext;
			var ks = EKeyUpdater.GetProgrammabilityState(context);
			switch ( ks )
			{
				case ProgrammabilityType.None:
					if (really) ExecuteE ( context );
					break;
 				case ProgrammabilityType.CanProgram:
					if ( really )  ExecuteProgram ( programContext );
					break;
				case ProgrammabilityType.CanDeprogram:
					if ( really ) ExecuteDeprogram ( programContext );
					break;
				default:
					CommonDebug.UnexpectedInputBreakpoint ( );
					retval = false;
					break;
			}
			return retval;
		}
	}
}
