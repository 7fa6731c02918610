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
		/// This toggles the mode. Resize mode switches to whatever the context reports as its
		/// resize mode, and any other mode switches to resize mode.
		/// </summary>
		public override bool DoExecute (GenericEditMatrixContext context, object data, bool really)
		{
			if (really) {
				var state = context.GetMode () == MatrixEditMode.ResizeMode ? context.GetResizeMode () : MatrixEditMode.ResizeMode;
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
