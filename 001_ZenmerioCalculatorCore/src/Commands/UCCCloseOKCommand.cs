/*
 * Closes the unit converter after handing its value to the calculator: when run for real,
 * InsertToCalculator runs and then the CloseUnitConverter notification is posted, with nothing to
 * undo.
 */
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
	public class UCCCloseOKCommand : CommandBase<UnitConverterContext>
	{
		public UCCCloseOKCommand() : base()
		{
		}
		public override bool DoExecute(UnitConverterContext context, object data, bool really)
		{
			if (!really)
			{
				return true;
			}
			// The insert comes before the close is posted, and both are skipped when really is
			// false.
			context.InsertToCalculator();
			NotificationCenter.DefaultCenter.Post(NotificationKey.CloseUnitConverter, this, null);
			return true;
		}
		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
