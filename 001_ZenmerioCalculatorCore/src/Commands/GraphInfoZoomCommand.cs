/*
 * Command that zooms a graph context by a fixed delta, such as +1 or -1.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	public class GraphInfoZoomCommand : CommandBase<IZoomCommandActionScreenContext>
	{
		public double ZoomDelta { get; set; }

		public GraphInfoZoomCommand(double delta)
		{
			ZoomDelta = delta;
		}

		/// <summary>
		/// Zoom is called only when really is true. The availability check always returns true, and
		/// zooming is not recorded in undo history.
		/// </summary>
		public override bool DoExecute(IZoomCommandActionScreenContext context, object data, bool really)
		{
			if (really)
			{
				var delta = ZoomDelta;
				context.Zoom(delta);
			}
			return true;
		}

		public override UndoHandling GetUndoHandling(IActionContext target)
		{
			return UndoHandlings.None;
		}
	}
}
