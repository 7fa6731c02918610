/*
 * Draws the graph and turns single touches into trace and search actions. Draw lays down the grid,
 * as rectangular gridlines or, for polar graphs that ask for it, a spider web. DrawGraph then
 * plots every graphable user equation in the style of the global graph type, gathering label
 * strings that LabelGraph hands to the label holder. DrawGraph times each pass and gives the
 * timing to SpeedTradeoff, which chooses the step for later quick draws. Touches are routed by
 * Mode: Trace puts the trace line under the finger, and Roots, Intersections and MinMax first run
 * a numerical search near the touch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing 
{
	/// <summary>
	///   Model of the graph
	/// </summary>
	public partial class GraphElement {
		public GraphElementMode Mode { get; set; }
		public GraphLabelHolderElement GraphLabelHolder { get; set; }
		public MeasuringButtonElement OptionsButton { get; set; }
		public GraphTraceElement TraceLine { get; set; }
		/// <summary>
		/// Read from the global settings on every access, so all graph elements share one graph
		/// type.
		/// </summary>
		public EquationsTabMode GraphType => Settings.GS.GraphType;
		public bool ShouldDrawQuickly { get; set; }

		/// <summary>
		/// Installs the speed tradeoff that DrawGraph reads for its quick-draw step and its timing
		/// records.
		/// </summary>
		public override void Initialize(){
			base.Initialize();
			var tradeoff = new FunctionPlotterSpeedTradeoff();
			SpeedTradeoff = tradeoff;
		}

		/// <summary>
		/// Calibration aid: draws an orange line screenInch long from x=120 at y=50, with
		/// instructions below it, so the physical inch setting can be checked by eye.
		/// </summary>
		private void DrawDebugInch(GraphicsContext g){
			var screenInch = Screen.MainScreen.ScreenInch;
			var font = PCLFonts.DefaultHashmarkLabelFont;
			const string text = "The orange line above should be 1 inch long.  If it isn't, you need to check your value for Screen.MainScreen.ScreenInch in StartupTasks.";
			var s = new AttributedString(text, font, Color.Black);
			g.DrawTextImplementation(s, 120, 70, 200);
			g.SetColor(Color.Orange);
			g.DrawLine(120, 50, 120 + screenInch, 50);
			g.DrawPath();
		}

		public Color GetAlertTitleTextColor() {
			// Fully opaque; the alpha component is 255.
			return Color.FromArgb(255, 77, 0xb2, 218);
		}
		public Color GetAlertButtonTextColor() {
			return Color.Black;
		}

		/// <summary>
		/// Held weakly, so this element does not keep the screen context alive.
		/// </summary>
		private WeakReference<GraphScreenContext> _ContextReference { get; set; }
		/// <summary>
		/// Yields null when no reference was ever set or when the context has already been
		/// collected, so every caller must handle null.
		/// </summary>
		private GraphScreenContext _Context {
			get {
				GraphScreenContext context = null;
				var contextReference = _ContextReference;
				if (contextReference != null) {
					context = contextReference.TryGetTarget();
				}
				return context;
			}
		}

		public FunctionPlotterSpeedTradeoff SpeedTradeoff { get; set; }

		/// <summary>
		///   Model is /not/ passed along to subviews, since this one's the one that asks them to draw.
		/// </summary>
		public void Draw(GraphicsContext g, bool quickly){
			// Only full draws suggest a collection; quick draws skip it to keep interaction
			// responsive.
			if (!quickly) {
				CalculatorEnvironment.SuggestGC();
			}
			var settings = Settings.GS;
			var graphType = settings.GraphType;
			var isOptionsMode = HasOptionsButton;
			// Without an options button the mode is forced back to Default on every draw, so trace
			// and search modes cannot last.
			if (!isOptionsMode) {
				SetMode(GraphElementMode.Default, false);
			}
			// Only a polar graph whose polar settings ask for a spider web gets one; every other
			// graph type uses rectangular gridlines.
			var gridGeometry = GridlinesGeometry.Rectangular;
			if (graphType == EquationsTabMode.Polar && settings.PolarGraphSettings.GridlinesGeometry == GridlinesGeometry.SpiderWeb) {
				gridGeometry = GridlinesGeometry.SpiderWeb;
			}

			// Filled by DrawGraph with one entry per plotted curve, then handed to LabelGraph.
			var labelTexts = new List<AttributedString>();
			var hashmarkType = GetHashmarkType();

			var helper = new GraphGridlinesAndHashmarksDrawerWithPolar(this);
			switch (gridGeometry) {
			case GridlinesGeometry.Rectangular:
				helper.Draw(g, true, true, quickly, hashmarkType);
				break;
			// The spider web path draws axes and x hashmarks only, then the web in place of
			// rectangular gridlines.
			case GridlinesGeometry.SpiderWeb:
				helper.DrawAxes(g);
				helper.AddMarksX(g, hashmarkType);
				helper.DrawMarks(g);
				helper.DrawSpiderWeb(g, quickly);
				break;
			}

			var mySize = Arranged.Size;
			DrawOptionsText(g, mySize);
			DrawGraph(g, quickly, labelTexts);

			// In Trace or search modes the curve labels are collected but not passed to the
			// holder.
			var shouldDrawLabels = Mode == GraphElementMode.Default;
			if (shouldDrawLabels) {
				LabelGraph(labelTexts);
			}
			helper.LabelMarks(g);
			helper.Reset();
		}

		/// <summary>
		/// Places the holder at (GraphLabelX, GraphLabelY) at its measured size, so it must be
		/// measured before this runs.
		/// </summary>
		public void ArrangeLabelHolder() {
			var holder = GraphLabelHolder;
			var x = GraphLabelX;
			var y = GraphLabelY;
			var measured = holder.Measured;
			var frame = new RectangleF(x, y, measured.Width, measured.Height);
			holder.Arrange(frame);
			UpdateOptionsTextColor();
		}

		/// <summary>
		/// The outdent is twice the label offset and is subtracted twice, so each side shrinks by
		/// four offsets: a width of 400 with GraphLabelX 10 gives 360.
		/// </summary>
		public SizeF GetLabelHolderSize(SizeF mySize) {
			var outdentX = 2 * GraphLabelX;
			var outdentY = 2 * GraphLabelY;
			var subSize = new SizeF(mySize.Width - 2 * outdentX, mySize.Height - 2 * outdentY);
			return subSize;
		}

		public void LabelGraph(List<AttributedString> list) {
			var holder = GraphLabelHolder;
			holder.LabelGraph(list, this);
		}

		/// <summary>
		/// Returns the x step it used. Quick draws take the tradeoff's next step, and full draws
		/// always use 1.
		/// </summary>
		public float DrawGraph(GraphicsContext g, bool quickly, List<AttributedString> labelTexts) {
			var strokeWidth = Settings.GS.GraphedFunctionStrokeWidth;
			var tradeoff = SpeedTradeoff;
			float dx;
			if (quickly) {
				dx = tradeoff.NextDX;
			} else {
				dx = 1;
			}

			var sw = new System.Diagnostics.Stopwatch();
			sw.Start();
			var graphType = GraphType;
			var equations = StaticUserExpressions.EquationsForGraphType(graphType);
			var nEquations = equations.Count;
			switch (graphType) {
			// Parametric equations come in pairs, x at i and y at i+1, and share colour index i/2.
			// A pair is drawn only when both halves are graphable.
			case EquationsTabMode.Parametric:
				for (var i = 0; i < nEquations; i += 2) {
					var xEquation = equations[i];
					var yEquation = equations[i + 1];
					if (xEquation.ShouldGraph && yEquation.ShouldGraph) {
						CommonDebug.RecordOperation("Graphing", xEquation, "and", yEquation);
						var color = StaticUserExpressions.UserEquationColor(i / 2);
						SetStrokeWidth(g, strokeWidth, xEquation);
						GraphParametricUserEquations(xEquation, yEquation, g, color, dx, labelTexts);
					}
				}
				break;
			case EquationsTabMode.Implicit_Function:
				for (var i = 0; i < nEquations; ++ i) {
					var xEquation = equations[i];
					if (xEquation.ShouldGraph) {
						CommonDebug.RecordOperation("Graphing", xEquation);
						var color = StaticUserExpressions.UserEquationColor(i);
						SetStrokeWidth(g, strokeWidth, xEquation);
						// The 32 by 32 divisions are passed in, but the plot grid is fixed inside
						// GraphImplicitFunction.
						GraphImplicitFunction(xEquation, g, color, 32, 32, quickly, labelTexts);
					}
				}
				break;
			case EquationsTabMode.Inequality:
				for (var i = 0; i < nEquations; ++i) {
					var xEquation = equations[i];
					// Inequalities are filled, not stroked, so their colour depends on the
					// background type and no stroke width is set.
					var backgroundType = BackgroundType;
					if (xEquation.ShouldGraph) {
						CommonDebug.RecordOperation("Graphing", xEquation);
						var color = StaticUserExpressions.UserEquationFillColor(i, backgroundType);
						GraphBoolean(xEquation, g, color, quickly);
					}
				}
				break;
			default:
				for(var i = 0;i < nEquations;++i){
					var equation = equations[i];
					if (equation.ShouldGraph) {
						CommonDebug.RecordOperation("Graphing", equation);
						var color = StaticUserExpressions.UserEquationColor(i);
						SetStrokeWidth(g, strokeWidth, equation);
						GraphUserEquation(equation,g,color,dx,labelTexts, graphType);
					}
				}
				break;
			}
			// Quick passes record their step with the elapsed time, while full passes record time
			// only. This lets the tradeoff tune the next NextDX.
			var span = sw.Elapsed;
			if (quickly) {
				tradeoff.StorePlotResult(dx, span);
			} else {
				tradeoff.StoreFullPlotResult(span); 
			}

			return dx;
		}

		/// <summary>
		/// Scales the global stroke width by the equation's own multiplier: a width of 2 with a
		/// multiplier of 1.5 draws at 3.
		/// </summary>
		private static void SetStrokeWidth(GraphicsContext g, float rawStrokeWidth, UserEquation equation){
			var drawingMultiple = equation.GraphDrawingWidthMultiplier;
			var strokeWidth = rawStrokeWidth * drawingMultiple;
			g.SetStrokeWidth(strokeWidth);
		}

		public void GraphUserEquation(UserEquation equation, GraphicsContext g, Color color, float dx, List<AttributedString> graphLabels, EquationsTabMode graphType){
			// The pooled parameter is disposed by the using block when graphing ends.
			using (var parameter = NonCheckingUnivariateEvaluationParameter.GetOrCreate(0)) {
				var tokenExpr = equation.Expression;
				var outcome = tokenExpr.ParseOutcome();
				string s = null;
				// Empty expressions draw nothing and get no label. A failed parse draws nothing
				// but still gets a "parse error" label. A successful parse is labelled only if a
				// function is produced.
				switch (outcome) {
				case ParseOutcome.Empty:
					break;
				case ParseOutcome.Failed:
					s = equation.FullDisplayNameWithValue() + " -- parse error";
					break;
				case ParseOutcome.Succeeded:
					var func = equation.Function(parameter, false);
					if (func != null) {
						switch (graphType) {
						case EquationsTabMode.Function:
						case EquationsTabMode.Guess_My_Function_Game:
							PlotFunction(func,g,color, dx); 
							break;
						case EquationsTabMode.Polar:
							// The step is capped at 2 so polar curves keep at least half the
							// configured intervals. A step of 4 with 360 intervals becomes 2,
							// giving 180.
							var polarDx = Math.Min(dx, 2);
							PlotPolar(func, g, color, polarDx); 
							break;
						default:
							// Only Function, Guess_My_Function_Game and Polar are plotted here;
							// any other graph type throws.
							CommonDebug.UnexpectedInputBreakpoint();
							throw new ArgumentException();
						}
						s = equation.FullDisplayNameWithValue();
					}
					break;
				default:
					break;
				}
				if (s != null) {
					var font = GetGraphLabelFont();
					var att = new AttributedString(s, font, color);
					graphLabels.Add(att);
				}
			}
		}

		public void GraphParametricUserEquations(UserEquation xEquation, UserEquation yEquation, GraphicsContext g, Color color, float dx, List<AttributedString> graphLabels) {
			using (var xParameter = NonCheckingUnivariateEvaluationParameter.GetOrCreate (0))
			using (var yParameter = NonCheckingUnivariateEvaluationParameter.GetOrCreate (0)) {
				var xFunc = xEquation.Function (xParameter, true);
				var yFunc = yEquation.Function (yParameter, true);
				// Nothing is drawn or labelled unless both coordinate functions can be built. On
				// success both names get labels in the pair's shared colour.
				if (xFunc != null && yFunc != null) {
					PlotParametric (xFunc, yFunc, g, color, dx);
					var xName = xEquation.FullDisplayNameWithValue ();
					var yName = yEquation.FullDisplayNameWithValue ();
					var font = GetGraphLabelFont();
					var xAtt = new AttributedString (xName, font, color);
					var yAtt = new AttributedString (yName, font, color);
					graphLabels.Add (xAtt);
					graphLabels.Add (yAtt);
				}
			}
		}

		// Returns false if it didn't add any lines.
		private bool DrawFromModel(GraphicsContext g, CoordSpacePlot plot){
			var info = GraphInfo;
			var plotPoints = plot.PlotPoints;
			var wasDrawn = false;
			foreach (var path in plotPoints) {
				var toggle = false;
				var points = path.Points;
				foreach (var point in points) {
					var trans = info.ToScreen(point);
					var valid = !trans.IsNullPoint();
					if (valid) {
						if (toggle) {
							g.LineTo(trans);
							wasDrawn = true;
						} else {
							g.MoveTo(trans);
						}
					}
					toggle = valid;
				}
			}
			g.DrawPath();
			return wasDrawn;
		}

		public void GraphImplicitFunction(
			UserEquation equation,
			GraphicsContext g,
			Color color,
			int xDivisions,
			int yDivisions,
			bool quickly,
			List<AttributedString> graphLabels) {
			// The pooled two-variable parameter is disposed when this method returns.
			using (var parameter = XYEvaluationParameter.GetOrCreate (0, 0)) {
				var defaultName = equation.DefaultDisplayName;

				var graphInfo = GraphInfo;
				var functionFunction = equation.BivarFunction(parameter);
				if (functionFunction != null) {
					g.SetColor(color);
					var graphInCoordSpace = GraphInfo.CoordSpaceFrame;
					// Plots are cached per equation. The first draw builds a 40 by 40 plot over
					// the current coordinate frame, and later draws update it to the current
					// frame.
					var cachePlots = CachePlots;
					var plot = cachePlots.GetValueOrDefault (equation);
					if (plot == null) {
						plot = new CoordSpacePlot (equation, graphInCoordSpace, 40, 40);
						cachePlots [equation] = plot;
					} else {
						var ct = equation.ContinuityType ();
						// Constant lines are allowed unless the equation's continuity type is
						// VariableMaybeNotContinuous.
						var constantLinesAreOK = (ct != ContinuityType.VariableMaybeNotContinuous);
						plot.Update (functionFunction, graphInCoordSpace, 40, 40, quickly, constantLinesAreOK);
					}
					var strokeWidth = Settings.GS.GraphedFunctionStrokeWidth;
					SetStrokeWidth(g, strokeWidth, equation);
					// A label is added only when at least one line segment was actually drawn.
					var shouldAddLabel = DrawFromModel (g, plot);
					if (shouldAddLabel) {
						var font = GetGraphLabelFont();
						var name = equation.FullDisplayNameWithValue ();
						var att = new AttributedString (name, font, color);
						graphLabels.Add (att);
					}
				}
			}
		}

		/// <summary>
		/// The interval count is the configured count divided by the factor, truncated to an int:
		/// 100 intervals with a factor of 1.5 give 66.
		/// </summary>
		public void PlotPolar(Func<double, double> rFunc, GraphicsContext g, Color color, float dThetaFactor) {
			var plotter = CreateFunctionPlotter();
			var settings = Settings.GS.PolarGraphSettings;
			var startTheta = settings.StartTheta;
			var endTheta = settings.EndTheta;
			var nIntervals = settings.NIntervals;
			plotter.PlotPolar(g, rFunc, startTheta, endTheta, (int)(nIntervals / dThetaFactor), color);
		}


		/// <summary>
		/// Same scheme as PlotPolar, but over the t range and interval count from the parametric
		/// settings.
		/// </summary>
		public void PlotParametric(Func<double, double> xFunc, Func<double, double> yFunc, GraphicsContext g, Color color, float dtFactor) {
			var plotter = CreateFunctionPlotter();
			var settings = Settings.ParametricGS;
			var tStart = settings.TStart;
			var tEnd = settings.TEnd;
			var nIntervals = settings.NIntervals;
			plotter.PlotParametric(g, xFunc, yFunc, tStart, tEnd, (int)(nIntervals /dtFactor), color);
		}

		/// <summary>
		/// The trace line is created lazily on the first call and added to the native container.
		/// Later calls only rearrange and invalidate it.
		/// </summary>
		public void SetupTraceLineAt(float screenX, double mathX){
			var line = TraceLine;
			if (line == null) {
				line = new GraphTraceElement ();
				TraceLine = line;
				ArrangeTraceLine (screenX, mathX);
				var nativeParent = this.GetNativeContainerElement(true);
				nativeParent.AddNativeChild (line);
			} else {
				ArrangeTraceLine (screenX, mathX);
				line.Invalidate ();
			}
		}

		/// <summary>
		/// Searches the current graph type's equations within SearchMaxDX of screen x.
		/// </summary>
		public double SearchForRootsNear(float x){
			var graphType = GraphType;
			var info = GraphInfo;
			var equations = StaticUserExpressions.EquationsForGraphType (graphType);
			var dx = SearchMaxDX;
			var result = NumericalMath.SearchForRootsNear (x, dx, info, equations);
			return result;
		}

		public double SearchForIntersectionsNear(float x){
			var graphType = GraphType;
			var info = GraphInfo;
			var equations = StaticUserExpressions.EquationsForGraphType (graphType);
			var dx = SearchMaxDX;
			var result = NumericalMath.SearchForIntersectionsNear (x, dx, info, equations);
			return result;
		}

		public double SearchForMinMaxNear(float x){
			var graphType = GraphType;
			var info = GraphInfo;
			var center = info.ToMathX(x);
			var equations = StaticUserExpressions.EquationsForGraphType (graphType);
			// SearchMaxDX serves as a screen-pixel radius here. The window is clamped to the
			// screen, then converted to math x. With x=10 and radius 30, x1 is 0 and x2 is 40.
			var searchRadiusPx = SearchMaxDX;
			var dx = info.XStep;
			var x1 = Math.Max(x - searchRadiusPx, 0);
			var x2 = Math.Min(x + searchRadiusPx, info.WidthOnScreen);
			var mathX1 = info.ToMathX(x1);
			var mathX2 = info.ToMathX(x2);
			var result = NumericalMath.SearchForMinMax (mathX1, mathX2, info.YMin, info.YMax, equations, center, dx);
			return result;
		}

		/// <summary>
		/// Acts on exactly one touch; zero or several touches are ignored.
		/// </summary>
		public void HandleTraceTouches(List<PointF> locationsOfSortedTouches) {
			var count = locationsOfSortedTouches.Count;
			if (count == 1) {
				var loc = locationsOfSortedTouches[0];
				var screenX = loc.X;
				var info = GraphInfo;
				var mathX = info.ToMathX(screenX);
				SetupTraceLineAt(screenX, mathX);
			}
		}

		public void HandleSearchTouches(List<PointF> locationsOfSortedTouches, Func<float, double> searchFunction){
			var count = locationsOfSortedTouches.Count;
			if (count == 1) {
				var loc = locationsOfSortedTouches[0];
				var inputScreenX = loc.X;
				var rootMathX = searchFunction(inputScreenX);
				float screenX;
				double mathX;
				var info = GraphInfo;
				// NaN means the search found nothing, so the trace line falls back to the touch
				// point. Otherwise the line moves to the screen x of the found math x.
				if (rootMathX.IsNaN()) {
					screenX = inputScreenX;
					mathX = info.ToMathX(screenX);
				} else {
					mathX = rootMathX;
					screenX = info.ToScreenX(mathX);
				}
				SetupTraceLineAt(screenX, mathX);
			}
		}

		/// <summary>
		/// Returns true when the current mode consumed the touch and false in Default mode, leaving
		/// the touch to the caller.
		/// </summary>
		public bool HandleUnclassifiedTouches(List<PointF> locationsOfSortedTouches){
			switch (Mode) {
			case GraphElementMode.Trace:
				HandleTraceTouches(locationsOfSortedTouches);
				return true;
			case GraphElementMode.Roots:
				HandleSearchTouches(locationsOfSortedTouches, f => SearchForRootsNear(f));
				return true;
			case GraphElementMode.Intersections:
				HandleSearchTouches(locationsOfSortedTouches, f => SearchForIntersectionsNear(f));
				return true;
			case GraphElementMode.MinMax:
				HandleSearchTouches(locationsOfSortedTouches, f => SearchForMinMaxNear(f));
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// MinMax is declared first, so it has the value 0 and is default(GraphElementMode). Mode
		/// is therefore MinMax until it is set.
		/// </summary>
		public enum GraphElementMode {
			MinMax

			, Default, Trace, Roots, Intersections
		}
	}
}
