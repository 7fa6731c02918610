using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;

namespace Zenmerio.Calculator.Core.Commands
{
	/// <summary>
	/// Accepts the conversion and closes the converter. It has nothing to undo.
	/// </summary>
	public class UCCCloseOKCommand : CommandBase<UnitConverterContext>
	{
		public UCCCloseOKCommand() : base()
		{
		}
		protected override void Execute(UnitConverterContext context, object data = null)
		{
			// The result is inserted before the close notification is posted, so listeners on
			// close already see the updated calculator.
			context.InsertToCalculator();
			NotificationCenter.DefaultCenter.Post(NotificationKey.CloseUnitConverter, this, null);
		}
		public override void UndoImplementation(UnitConverterContext context, object data = null)
		{
		}
	}
}
