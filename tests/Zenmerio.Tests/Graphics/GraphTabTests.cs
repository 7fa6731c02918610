using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Graphics
{
	/// <summary>
	/// The Graph tab with y1 = x^2-4 and y2 = 2x+1, keyed into the equation screen's context and saved; the
	/// graph spans x from -10 to 10 over the 1080 px wide screen.
	/// </summary>
	[Collection("Android")]
	public class GraphTabTests
	{
		static GraphScreenContext ShowGraph(CalculatorApp app)
		{
			var model = (IGetWindowModel)app.Window;
			var keys = new[] { new[] { "key_x", "key_power", "key_2", "key_subtract", "key_4" }, new[] { "key_2", "key_x", "key_add", "key_1" } };
			for (int i = 0; i < keys.Length; i++)
			{
				var equation = EquationContext.New(model, new EquationListContext(model).Equations[i]);
				CalculatorApp.Press(equation, keys[i].Append("key_save").ToArray());
			}
			return app.Show(GraphScreenContext.New(model));
		}

		static List<DrawOp> Texts(CalculatorApp app)
		{
			Android.OS.Looper.MainLooper.RunUntilIdle();
			return app.Activity.WindowRoot.PerformTraversals().Texts.ToList();
		}

		/// <summary>
		/// Both equations' labels are drawn (each label owns a nested drawing block, which once
		/// disposed the screen's context), each in its equation's colour, not the background's.
		/// </summary>
		[Fact]
		public void TwoEquationsGraphTogetherEachLabelInItsColour()
		{
			using (var app = new CalculatorApp())
			{
				ShowGraph(app);
				var texts = Texts(app);
				for (int i = 0; i < 2; i++)
				{
					var label = Assert.Single(texts, t => t.Text == $"y{i + 1}(x) =");
					var color = UserExpressionStore.UserEquationColor((IGetWindowModel)app.Window, i);
					Assert.Equal(color.ToArgb(), label.Color.ToArgb());
				}
			}
		}

		/// <summary>
		/// A tap in trace mode shows the traced x and each equation's value there, and the redraw
		/// that follows does not put the equation labels back over them.
		/// </summary>
		[Fact]
		public void TraceShowsThePointsCoordinates()
		{
			using (var app = new CalculatorApp())
			{
				var graph = ShowGraph(app);
				graph.GetGraphElement().SetMode(GraphElementModes.Trace(x => x), false);
				Texts(app);
				app.Activity.WindowRoot.Tap(810, 600);
				var texts = Texts(app).Select(t => t.Text).ToList();
				Assert.Contains("x=5", texts);
				Assert.Contains("y1(x)=21", texts);
				Assert.Contains("y2(x)=11", texts);
				Assert.DoesNotContain("y1(x) =", texts);
			}
		}

		/// <summary>
		/// A row with a syntax error is labelled as one from the first showing of the Graph tab after a start:
		/// the graph element made after the context resumed runs as the context does.
		/// </summary>
		[Fact]
		public void FirstGraphShowingLabelsAParseError()
		{
			using (var system = new SystemProgram())
			{
				system.Step("tab Equations");
				system.Step("tap 136 1313");
				foreach (var key in new[] { "x", "+", "save" })
					system.Step("tap " + key);
				system.Step("tab Graph");
				Assert.Contains("y3(x) =x+ -- parse error", system.Texts);
			}
		}
	}
}
