/*
 * Looks up the string programmed for one keypress and, if one exists, inserts it into the current
 * expression by running a ProgrammableInsertCommand. CanExecute decides whether that is possible,
 * and DoExecute calls it when really is false.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Commands;




namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	public class ExecuteProgrammableInsertCommand : CommandBase<ICurrentExpressionContext>
	{
		public ExecuteProgrammableInsertCommand(string keypressName)
		{
			this.KeypressName = keypressName;
		}

		public string KeypressName { get; set; }

		/// <summary>
		/// Read from the window's settings on every call, so it always reflects the current programming.
		/// </summary>
		public string ProgrammedString(IGetWindowModel window)
		{
			var name = this.KeypressName;
			var programmed = window.GetLookupsViaWM().ProgrammedCommandForKeypress(name);
			return programmed;
		}

		/// <summary>
		/// Returns false if the context is not an IGetWindowModel, if programmable keys are turned
		/// off, or if no string is programmed for KeypressName.
		/// </summary>
		public bool CanExecute(IActionContext context, object data = null)
		{
			bool ret = false;
			var window = context as IGetWindowModel;
			var enabled = window != null && window.GetProgrammableKeysEnabledViaWM();
			if(enabled)
			{
				var programmed = ProgrammedString(window);
				ret = programmed != null;
			}
			return ret;
		}

		public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
		{
			if (!really)
			{
				return this.CanExecute(context, data);
			}
			var programmed = ProgrammedString(context);
			if (programmed != null)
			{
				var sub = new ProgrammableInsertCommand(programmed);
				// The inner command does the insertion and updates the context.
				sub.ExecuteAndUpdate(context);
			}
			// Returns true even when no string was found, because the call itself still counts as
			// handled.
			return true;
		}

		/// <summary>
		/// This wrapper records no undo entry of its own.
		/// </summary>
		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
