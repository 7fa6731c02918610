/*
 * Command that hands a fixed GraphZoomMode (X, Y or both) to the context's SetCommandZoomMode.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	public class GraphInfoZoomModeCommand : CommandBase<IZoomCommandActionScreenContext>
	{
		public GraphZoomMode ZoomMode { get; set; }

		public GraphInfoZoomModeCommand(GraphZoomMode mode)
		{
			ZoomMode = mode;
		}

		/// <summary>
		/// Applies the mode only when really is true, reports success either way, and records
		/// nothing for undo.
		/// </summary>
		public override bool DoExecute(IZoomCommandActionScreenContext context, object data, bool really)
		{
			if (really)
			{
				var mode = ZoomMode;
				context.SetCommandZoomMode(mode);
			}
			return true;
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
