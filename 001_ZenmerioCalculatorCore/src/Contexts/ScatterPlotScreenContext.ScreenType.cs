/*
 * Part of the scatter plot screen context: it reports the Graph screen type and asks for a full
 * reload when the screen resumes.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	public partial class ScatterPlotScreenContext
	{
		protected ScatterPlotScreenContext(IGetWindowModel getStore) : base(getStore) { }


		public override ScreenContextType GetScreenContextType() {
			return ScreenContextType.Graph;
		}

		/// <summary>
		/// Full reload, so resuming rebuilds the screen rather than keeping cached row elements.
		/// </summary>
		public ReloadType GetReloadTypeOnResume()
		{
			return ReloadType.Full;
		}
	}
}
