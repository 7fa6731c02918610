/*
 * Closes the unit converter without inserting anything: when run for real, it posts the
 * CloseUnitConverter notification through the default center and leaves nothing to undo.
 */
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
	public class UCCCloseCancelCommand : CommandBase<UnitConverterContext>
	{
		public UCCCloseCancelCommand() : base()
		{
		}
		public override bool DoExecute(UnitConverterContext context, object data, bool really)
		{
			// A call with really false does nothing and still reports success.
			if (!really)
			{
				return true;
			}
			NotificationCenter.DefaultCenter.Post(NotificationKey.CloseUnitConverter, this, null);
			return true;
		}
		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
