using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	internal class ChangeMatrixEditModeCommand : CommandBase<GenericEditMatrixContext>
	{
		#region implemented abstract members of CommandBase
		/// <summary>
		/// This toggles the mode. Default mode switches to whatever the context reports as its
		/// resize mode, and a resize mode switches back to Default.
		/// </summary>
		public override bool DoExecute (GenericEditMatrixContext context, object data, bool really)
		{
			if (really) {
				var state = context.GetMode () == MatrixEditMode.Default ? context.GetResizeMode () : MatrixEditMode.Default;
				context.SetMode (state);
			}
			return true;
		}

		public override UndoHandling GetUndoHandling (IActionContext target)
		{
			return UndoHandlings.Snapshot;
		}
		#endregion
	}
}
