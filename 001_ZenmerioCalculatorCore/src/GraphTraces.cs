/*
 * Holds the small models used while tracing a graph. These are a circle marker with a screen y and
 * a color, a trace mode that builds its touch handler from a search function and a handle
 * callback, and a trace model for one equation. The trace model evaluates the equation at a math x
 * when it is built and converts the result to a screen y through GraphInfo. It then formats a
 * name=value label from that result.
 */
using System;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core
{
	public class GraphTraceElementCircleModel
	{
		public float Y { get; set; }

		public Color Color { get; set; }

		public GraphTraceElementCircleModel(float y, Color color)
		{
			Y = y;
			Color = color;
		}
	}

	internal class TraceGraphElementMode : GraphElementMode
	{
		public Func<double, double> Search { get; set; }

		public Action<ITraceableGraphElement, double> Handle { get; set; }

		public TraceGraphElementMode(Func<double, double> search, Action<ITraceableGraphElement, double> handle)
		{
			Search = search;
			Handle = handle;
			// The trace touch handler gets the same search and handle delegates that are stored in
			// the properties above.
			_TouchHandler = GraphTouchHandlers.Trace(search, handle);
		}

		public override GraphElementModeType ModeType => GraphElementModeType.Trace;
	}

	internal class UserEquationTraceModel : IGetWindowModel
	{
		public double X { get; set; }

		public double Y { get; set; }

		public UserEquation Equation { get; set; }

		public float ScreenY { get; set; }

		private CalculatorWindowModel _WindowModel { get; set; }

		public CalculatorWindowModel GetWindowModel()
		{
			return _WindowModel;
		}

		public UserEquationTraceModel(IGetWindowModel getModel, UserEquation equation, GraphInfo info, double mathX)
		{
			// This is assigned before the equation is evaluated, because the evaluation below
			// passes this object as the window-model source.
			_WindowModel = getModel.GetWindowModel();
			X = mathX;
			Equation = equation;
			double y;
			using (var parameter = EvaluationParameters.NonChecking())
			{
				y = equation.Function(this, parameter, false).Invoke(mathX);
			}
			Y = y;
			// ScreenY comes from the evaluated math y, so it is only as current as the GraphInfo
			// mapping at construction.
			var screenY = info.ToScreenY(y);
			ScreenY = screenY;
		}

		public string LabelText
		{
			get
			{
				var y = Y;
				string name = Equation.FullDisplayName();
				string displayY = y.DisplayStringWithCurrentSettings(this);
				// The y value is formatted with the current display settings, found through this
				// object's window model.
				return name + "=" + displayY;
			}
		}
	}
}
