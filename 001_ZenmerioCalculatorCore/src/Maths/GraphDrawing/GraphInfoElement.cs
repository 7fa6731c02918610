/*
 * Wraps an element around a GraphInfo and a graph-settings getter so that drawing code can ask it
 * for the window, settings, scale mode, window model and stores. The constructor captures the
 * window model once. The expression store and store lookups then go through that model.
 * PlotFunction hands the current GraphInfo to a new FunctionPlotter.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
	/// <summary>
	/// Basically a plain <see cref="Element"/> that implements <see cref="IGetGraphInfo"/>.
	/// </summary>
	public partial class GraphInfoElement : Element, IGetGraphSettings, IGetGraphInfo, IGetWindowModel, IGetExpressionStore, IGetStore, IGetScaleAdjustmentMode
	{
		/// <summary>
		/// The graph's window (info) and settings getter; the window model is taken from getStore
		/// when one is given.
		/// </summary>
		public GraphInfoElement(IElement parent, IGetWindowModel getStore, Func<GraphSettings> gs, GraphInfo info) : base(parent)
		{
			// With no getStore, _WindowModel stays null and GetWindowModel returns null.
			if (getStore != null)
				SetWindowModel(getStore);
			GS = gs;
			GraphInfo = info;
		}

		public Func<GraphSettings> GS { get; set; }

		public GraphInfo GraphInfo { get; set; }

		public virtual GraphSettings GetGraphSettings()
		{
			// The delegate runs on every call, so callers get whatever it returns now; a null GS
			// throws NullReferenceException.
			return GS.Invoke();
		}

		public virtual ScaleAdjustmentMode GetScaleAdjustmentMode()
		{
			return GetGraphSettings().GetScaleAdjustmentMode();
		}

		#region IGetWindowModel

		private CalculatorWindowModel _WindowModel;

		public void SetWindowModel(IGetWindowModel store)
		{
			// Stores the model returned at this moment, so a later change in the store's model is
			// not seen here.
			_WindowModel = store.GetWindowModel();
		}

		#endregion

		#region IGetExpressionStore

		public UserExpressionStore GetExpressionStore()
		{
			return this.GetExpressionStoreViaWM();
		}

		#endregion

		#region IGetStore

		public IStore GetStore()
		{
			return this.GetStoreViaWM();
		}

		#endregion

		#region IGetWindowModel

		public CalculatorWindowModel GetWindowModel()
		{
			return _WindowModel;
		}
		#endregion
		#region IGetGraphInfo

		public GraphInfo GetGraphInfo()
		{
			return GraphInfo;
		}

		public void PlotFunction(Func<double, double> function, GraphicsContext g, float dx)
		{
			// A null function draws nothing.
			if (function != null)
			{
				FunctionPlotter plotter = new FunctionPlotter(GraphInfo);
				plotter.Plot(g, function, dx);
			}
		}
		#endregion
	}
}
