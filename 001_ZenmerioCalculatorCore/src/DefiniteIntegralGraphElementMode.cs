/*
 * Holds a graph element mode that shows the definite integral of a user equation from FromX to ToX
 * in a given color. The constructor builds one definite-integral draw extra. It hands that same
 * object both to ExtrasDrawer and to the touch handler, so touch gestures change the extra that
 * GetExtrasDrawer returns.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Maths.GraphDrawing.Extras;
using Zenmerio.Calculator.Core.Maths.Stats;

namespace Zenmerio.Calculator.Core
{
	internal class DefiniteIntegralGraphElementMode : GraphElementMode
	{
		public UserEquation Equation { get; set; }

		public Color Color { get; set; }

		public double FromX { get; set; }

		public double ToX { get; set; }

		public IGraphDrawExtra ExtrasDrawer { get; set; }

		public DefiniteIntegralGraphElementMode(UserEquation equation, Color color, double fromX, double toX) : base()
		{
			Equation = equation;
			Color = color;
			FromX = fromX;
			ToX = toX;
			// The handler below gets this same instance. If ExtrasDrawer is replaced later, the
			// handler keeps adjusting the old extra.
			DefiniteIntegralGraphDrawExtra extra = GraphDrawExtras.DefiniteIntegral(equation, color, fromX, toX);
			ExtrasDrawer = extra;
			_TouchHandler = GraphTouchHandlers.DefiniteIntegral(extra);
		}

		public override IGraphDrawExtra GetExtrasDrawer()
		{
			return ExtrasDrawer;
		}

		/// <summary>
		/// Answers false, so setting this mode does not ask for the scale adjustment to be cleared.
		/// </summary>
		public override bool ShouldClearScaleAdjustmentOnSet()
		{
			return false;
		}

		public override GraphElementModeType ModeType => GraphElementModeType.DefiniteIntegral;
	}
}
