using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;

namespace Zenmerio.Calculator.Core.Commands
{
	/// <summary>
	/// Closes the converter without touching the calculator, so there is nothing to undo.
	/// </summary>
	public class UCCCloseCancelCommand : CommandBase<UnitConverterContext>
	{
		public UCCCloseCancelCommand() : base()
		{
		}
		protected override void Execute(UnitConverterContext context, object data = null)
		{
			// Posts the same close key as the accept command; only the insert is skipped.
			NotificationCenter.DefaultCenter.Post(NotificationKey.CloseUnitConverter, this, null);
		}
		public override void UndoImplementation(UnitConverterContext context, object data = null)
		{
		}
	}
}
