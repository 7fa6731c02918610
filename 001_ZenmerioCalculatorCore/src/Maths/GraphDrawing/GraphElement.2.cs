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
	public class GraphElement : GridlinesAndHashmarksWithPolarElement, ILabeledGraphElement {
		public GraphElement(GraphScreenContext context, GraphInfo info, float width, float height, double maxHashmarks = 7.5) : base(info, maxHashmarks) {
			Mode = GraphElementMode.Default;
			var settings = Settings.S;
			var gs = settings.GraphSettings;
			info.WidthOnScreen = width;
			info.HeightOnScreen = height;
			TouchHandler = new GraphTouchHandler(info);
			CreateLabelHolder();
			CreateOptionsButtion();
			_ContextReference = new WeakReference<GraphScreenContext>(context);
		}

		public GraphElementMode Mode { get; set; }
		public GraphTouchHandler TouchHandler { get; set; }
		public GraphLabelHolderElement GraphLabelHolder { get; set; }
		public MeasuringButtonElement OptionsButton { get; set; }
		public GraphTraceElement TraceLine { get; set; }
		public EquationsTabMode GraphType => Settings.GS.GraphType;
		public bool ShouldDrawQuickly { get; set; }

		public override IEnumerable<IElement> GetDefaultChildren() {
			IElement a = this.GraphLabelHolder;
			IElement b = this.TraceLine;
			IElement c = this.OptionsButton;
			List<IElement> children = new List<IElement>{ a, b, c };
			// Remove deletes only the first null, and TraceLine is usually null while the other
			// two are set, so the list rarely keeps a null; two nulls would leave one.
			children.Remove(null);
			return children;
		}

		public override void UnadjustedArrangeChildren(SizeF assigned){
			ArrangeLabelHolder();
			ArrangeOptionsButton(assigned);
		}

		public override void Initialize(){
			base.Initialize();
			var tradeoff = new FunctionPlotterSpeedTradeoff();
			SpeedTradeoff = tradeoff;
		}

		public override ElementType GetElementType ()
		{
			return ElementType.Plain;
		}

		public override void Draw(GraphicsContext g){
			CommonDebug.RecordOperation("Drawing graph", GraphInfo);
			// Caching of valid user expressions is on only for the length of one draw, so every
			// equation lookup in the pass sees the same parsed set; it is switched off again after
			// the drawing finishes.
			ValidUserExpressionsCache.EnableCaching();
			base.Draw(g);
			var shouldDrawQuickly = ShouldDrawQuickly;
			this.Draw(g, shouldDrawQuickly);
			ValidUserExpressionsCache.DisableCaching();
		}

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

		private void SetMode(GraphElementMode mode, bool invalidate = true, bool removeModal = true) {
			var oldMode = Mode;
			var changed = mode != oldMode;
			Mode = mode;
			// Any mode other than Trace drops the trace line, including the search modes, which
			// create it again on the next touch.
			if (mode != GraphElementMode.Trace) {
				RemoveTraceLine();
			}
			if (removeModal) {
				var w = this.GetWindow();
				w.RemoveModal();
			}
			// Redraw only on a real mode change; the options button is refreshed either way.
			if (invalidate && changed) {
				Invalidate();
			}
			UpdateOptionsButton(true);
		}

		public Color GetAlertTitleTextColor() {
			return Color.FromArgb(255, 77, 0xb2, 218);
		}
		public Color GetAlertButtonTextColor() {
			return Color.Black;
		}
		public void ResetGraphBounds() {
			var gi = GraphInfo;
			gi.ResetBounds();
			SetMode(GraphElementMode.Default);
		}

		private WeakReference<GraphScreenContext> _ContextReference { get; set; }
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

		private Dictionary<UserEquation, CoordSpacePlot> CachePlots {
			get {
				Dictionary<UserEquation, CoordSpacePlot> result = null;
				var context = _Context;
				if (context != null) {
					result = context.CachePlots;
				}
				return result;
			}
		}

		public FunctionPlotterSpeedTradeoff SpeedTradeoff { get; set; }

		public override GridlineSpacing GridlinesTypeForDrawType(bool quickDraw) {
			var result = GridlinesType;
			if (GridlinesType == GridlineSpacing.Auto) {
				if (quickDraw) {
					var quickTradeoff = SpeedTradeoff;
					var forceFar = quickTradeoff.ForceFarGridlines;
					if (forceFar) {
						result = GridlineSpacing.Far;
					}
				}
			}
			return result;
		}

		public HashmarkType GetHashmarkType() {
			var result = HashmarkType.Default;
			// If there's a trig equation graphed, we use trig hashmarks.
			if (GraphType == EquationsTabMode.Function) {
				var equations = StaticUserExpressions.YEquations;
				foreach (var equation in equations) {
					var shouldGraph = equation.ShouldGraph;
					if (shouldGraph) {
						var expr = equation.Expression;
						var hasTrig = expr.ContainsTrig();
						if (hasTrig) {
							var existingInfo = GraphInfo;
							var width = existingInfo.XMax - existingInfo.XMin;
							var pi = FunctionImplementations.radToSettings(new Complex(Math.PI, 0)).Real;
							// Trig hashmarks only apply while the visible width lies between 0.4
							// pi and 50 pi in the current angle unit; outside that range multiples
							// of pi would be too sparse or too dense.
							if (width > pi * 0.4 && width < pi * 50) {
								result = HashmarkType.Trig;
							}
						}
						// Only the first equation marked for graphing decides; later ones are not
						// checked.
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		///   Model is /not/ passed along to subviews, since this one's the one that asks them to draw.
		/// </summary>
		public void Draw(GraphicsContext g, bool quickly){
			if (!quickly) {
				CalculatorEnvironment.SuggestGC();
			}
			var settings = Settings.GS;
			var graphType = settings.GraphType;
			var isOptionsMode = HasOptionsButton();
			// HasOptionsButton always returns true, so this reset to Default never runs as the
			// code stands.
			if (!isOptionsMode) {
				SetMode(GraphElementMode.Default, false);
			}
			var gridGeometry = GridlinesGeometry.Rectangular;
			if (graphType == EquationsTabMode.Polar && settings.PolarGraphSettings.GridlinesGeometry == GridlinesGeometry.SpiderWeb) {
				gridGeometry = GridlinesGeometry.SpiderWeb;
			}

			var labelTexts = new List<AttributedString>();
			var hashmarkType = GetHashmarkType();

			var helper = new GraphGridlinesAndHashmarksDrawerWithPolar(this);
			switch (gridGeometry) {
			case GridlinesGeometry.Rectangular:
				helper.Draw(g, true, true, quickly, hashmarkType);
				break;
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

			// Equation names are shown only in Default mode; in trace and search modes the label
			// holder shows the trace readout instead.
			var shouldDrawLabels = Mode == GraphElementMode.Default;
			if (shouldDrawLabels) {
				LabelGraph(labelTexts);
			}
			// Mark labels are drawn after the graph so the curves do not cover them, then the
			// helper is reset for the next pass.
			helper.LabelMarks(g);
			helper.Reset();
		}

		public void CreateLabelHolder() {
			var holder = new GraphLabelHolderElement(this);
			GraphLabelHolder = holder;
		}

		public int GetMaxLabels() {
			return 10;
		}

		public float GraphLabelX => Screen.MainScreen.ScreenCM(0.12f);
		public float GraphLabelY => Screen.MainScreen.ScreenCM(0.2f);

		public void ArrangeLabelHolder() {
			var holder = GraphLabelHolder;
			var x = GraphLabelX;
			var y = GraphLabelY;
			var measured = holder.Measured;
			var frame = new RectangleF(x, y, measured.Width, measured.Height);
			holder.Arrange(frame);
			UpdateOptionsTextColor();
		}

		public SizeF GetLabelHolderSize(SizeF mySize) {
			var outdentX = 2 * GraphLabelX;
			var outdentY = 2 * GraphLabelY;
			var subSize = new SizeF(mySize.Width - 2 * outdentX, mySize.Height - 2 * outdentY);
			return subSize;
		}

		public PCLFont GetGraphLabelFont() {
			return PCLFonts.DefaultGraphLabelFont;
		}

		public void LabelGraph(List<AttributedString> list) {
			var holder = GraphLabelHolder;
			holder.LabelGraph(list, this);
		}

		public bool HasOptionsButton() {
			return true;
		}

		/// <summary>
		///   Whether the first graph label reaches under the options button text.
		/// </summary>
		private bool UseLightOptionsTextColor(){
			var holder = GraphLabelHolder;
			var children = holder.GetDefaultChildren();
			var nchildren = children.Count();
			var result = false;
			if (nchildren > 0) {
				var child = children.ToList()[0];
				var fr1 = child.Arranged;
				var fr2 = holder.Arranged;
				var fr3 = fr1.Plus(fr2.Location);
				var mySize = Arranged.Size;
				var textX = OptionsButtonEstimatedTextX(mySize);
				// Yes in points because it multiplies by a ratio.
				var ptSz = OptionsButton.TextFont.PointSize;
				// The label counts as reaching under the button text when it extends past the text
				// start by more than 0.15 of the font point size, e.g. 2 points for a 13.3 point
				// font.
				result = fr3.Right > textX + ptSz * 0.15;
			}
			return result;
		}

		public void UpdateOptionsTextColor(){
			var useLight = UseLightOptionsTextColor();
			// The options text is made fainter (alpha 80 instead of 160) when the first graph
			// label runs under it, so the two stay readable.
			var alpha = (useLight ? 80 : 160);
			var isBlack = BackgroundType == GraphBackgroundType.Black;
			var color = isBlack ? Color.FromArgb(0, 155, 155) : Color.Teal;
			var warpedColor = Color.FromArgb(alpha, color);
			OptionsButton.TextColor = warpedColor;
		}

		public RectangleF OptionsButtonFrame(SizeF myAssigned){
			var graphType = GraphType;
			var viewSize = myAssigned;
			var buttonEl = OptionsButton;
			var buttonSz = buttonEl.Measured;
			var width = buttonSz.Width;
			var extraWidth = viewSize.Width - width;
			var height = buttonSz.Height;
			var frame = new RectangleF(extraWidth, 0, width, height);
			return frame;
		}

		public float OptionsButtonEstimatedTextX(SizeF myAssigned){
			var frame = OptionsButtonFrame(myAssigned);
			var att = OptionsButton.AttributedTextForDrawing(frame.Size);
			var sz = Settings.TS.RawBoundingRectangle(att, null).Size;
			var x = frame.X + (frame.Width - sz.Width)/2;
			return x;
		}

		public void ArrangeOptionsButton(SizeF assigned){
			var frame = OptionsButtonFrame(assigned);
			var button = OptionsButton;
			button.Arrange(frame);
		}

		private void OptionsButtonPressedDefaultMode(){
			var tch = TouchHandler;
			var isInterpreting = tch.InterpretingTouches;
			// The menu is not shown while the touch handler is still interpreting a gesture, so a
			// pan or pinch does not open it.
			if (!isInterpreting) {
				var w = this.GetWindow();
				if (w != null) {
					var titleFont = PCLFonts.AlertButtonFont;
					var col1 = GetAlertTitleTextColor();
					var col2 = GetAlertButtonTextColor();
					var att1 = new AttributedString("Options", titleFont, col1);
					var cancelAtt = new AttributedString("Cancel", titleFont, col2);
					var traceAtt = new AttributedString("Trace the graph", titleFont, col2);
					var rootsAtt = new AttributedString("Find roots", titleFont, col2);
					var minmaxAtt = new AttributedString("Find minima and maxima", titleFont, col2);
					var resetAtt = new AttributedString("Reset graph bounds", titleFont, col2);
					var intersectionsAtt = new AttributedString("Find intersections", titleFont, col2);

					Action cancel = () => {
						this.GetWindow().RemoveModal();
					};
					Action trace = () => {
						SetMode(GraphElementMode.Trace, false);
					};
					Action roots = () => {
						SetMode(GraphElementMode.Roots, false);
					};
					Action minmax = () => {
						SetMode(GraphElementMode.MinMax, false);
					};
					Action intersections = () => {
						SetMode(GraphElementMode.Intersections, false);
					};
					Action reset = () => {
						ResetGraphBounds();
					};

					var cancelTup = new Tuple<AttributedString, Action>(cancelAtt, cancel);
					var traceTup = new Tuple<AttributedString, Action>(traceAtt, trace);
					var rootsTup = new Tuple<AttributedString, Action>(rootsAtt, roots);
					var minmaxTup = new Tuple<AttributedString, Action>(minmaxAtt, minmax);
					var resetTup = new Tuple<AttributedString, Action>(resetAtt, reset);
					var intersectionsTup = new Tuple<AttributedString, Action>(intersectionsAtt, intersections);

					AlertElement alert;
					// Only function graphs offer roots, intersections and min/max; the game offers
					// trace and reset; every other graph type offers reset only.
					switch (GraphType) {
					case EquationsTabMode.Function:
						alert = new AlertElement(att1, traceTup, rootsTup, intersectionsTup, minmaxTup, resetTup, cancelTup);
						break;
					case EquationsTabMode.Guess_My_Function_Game:
						alert = new AlertElement(att1, traceTup, resetTup, cancelTup);
						break;
					default:
						alert = new AlertElement(att1, resetTup, cancelTup);
						break;
					}
					var bounds = w.Bounds();
					alert.Layout(bounds);
					w.ShowModal(alert);
				}
			}

		}

		private void OptionsButtonPressedNotDefaultMode(){
			// The modal is left in place here because leaving a search or trace mode shows no
			// menu.
			SetMode(GraphElementMode.Default, false, false);
			UpdateOptionsButton(true);
		}

		private void OptionsButtonPressed() {
			switch (Mode) {
			case GraphElementMode.Default:
				OptionsButtonPressedDefaultMode();
				break;
			case GraphElementMode.MinMax:
			case GraphElementMode.Trace:
			case GraphElementMode.Roots:
			case GraphElementMode.Intersections:
				OptionsButtonPressedNotDefaultMode();
				break;
			}
		}

		public string OptionsButtonTextForMode(GraphElementMode mode){
			string result;
			switch (mode) {
			case GraphElementMode.Default:
			default:
				result = "Options";
				break;
			case GraphElementMode.MinMax:
			case GraphElementMode.Trace:
			case GraphElementMode.Roots:
			case GraphElementMode.Intersections:
				result = "Done";
				break;
			}
			return result;
		}

		public string OptionsButtonTextForCurrentMode{ get{
			var mode = Mode;
			var result = OptionsButtonTextForMode(mode);
			return result;
		}}

		public void UpdateOptionsButton(bool invalidate){
			var text = OptionsButtonTextForCurrentMode;
			var button = OptionsButton;
			button.Text = text;
			var hasOptions = HasOptionsButton();
			button.SetIsHidden(!hasOptions);
			if (invalidate) {
				button.Invalidate();
			}
		}

		public void CreateOptionsButtion(){
			var text = OptionsButtonTextForCurrentMode;
			var traceColor = Color.FromArgb(140, Color.Teal);
			// I'm more comfortable subclassing the element instead of the view.
			// Although both techniques work, it's nicer with the methods all in the same subclass.
			var traceAttefont = new AttributedString(text, PCLFonts.GraphOptionsButtonFont, traceColor);
			var traceElement = new OptionsButtonElement(traceAttefont, null, () => {
				OptionsButtonPressed();
            });
			traceElement.MinHeight = Screen.MainScreen.ScreenInches(0.3f);
			traceElement.MinWidth = Screen.MainScreen.ScreenInches(0.8f);
			OptionsButton = traceElement;
		}

		public void DrawOptionsText(GraphicsContext g, SizeF mySize){
			var hasOptions = HasOptionsButton();
			if (hasOptions) {
				var outFrame = OptionsButtonFrame(mySize);
				var theButton = OptionsButton;
				var inFrame = theButton.AdjustRectByFudgeFactor(outFrame);
				var att = theButton.AttributedText;
				GraphicsContextAdditions.DrawText(g, att, inFrame);
			}
		}

		public float DrawGraph(GraphicsContext g, bool quickly, List<AttributedString> labelTexts) {
			var strokeWidth = Settings.GS.GraphedFunctionStrokeWidth;
			var tradeoff = SpeedTradeoff;
			float dx;
			if (quickly) {
				// In quick mode the step comes from the tradeoff, which tunes it from how long
				// earlier quick plots took; a full draw always samples every pixel (dx 1).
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
			case EquationsTabMode.Parametric:
				// Parametric equations come in x/y pairs at even/odd indexes, so the count is
				// assumed even; pair k uses colour index k, e.g. equations 4 and 5 share colour 2.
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
						GraphImplicitFunction(xEquation, g, color, 32, 32, quickly, labelTexts);
					}
				}
				break;
			case EquationsTabMode.Inequality:
				for (var i = 0; i < nEquations; ++i) {
					var xEquation = equations[i];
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
			// The elapsed time feeds back into the tradeoff: quick plots record it with the dx
			// used, full plots separately, so the next quick step can adapt.
			var span = sw.Elapsed;
			if (quickly) {
				tradeoff.StorePlotResult(dx, span);
			} else {
				tradeoff.StoreFullPlotResult(span); 
			}

			return dx;
		}

		private static void SetStrokeWidth(GraphicsContext g, float rawStrokeWidth, UserEquation equation){
			var drawingMultiple = equation.GraphDrawingWidthMultiplier;
			var strokeWidth = rawStrokeWidth * drawingMultiple;
			g.SetStrokeWidth(strokeWidth);
		}

		public void GraphUserEquation(UserEquation equation, GraphicsContext g, Color color, float dx, List<AttributedString> graphLabels, EquationsTabMode graphType){
			using (var parameter = NonCheckingUnivariateEvaluationParameter.GetOrCreate(0)) {
				var tokenExpr = equation.Expression;
				var outcome = tokenExpr.ParseOutcome();
				string s = null;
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
							// Polar curves never sample coarser than factor 2, since PlotPolar
							// divides the interval count by this; with 300 intervals and dx 8 they
							// still get 150 rather than 37.
							var polarDx = Math.Min(dx, 2);
							PlotPolar(func, g, color, polarDx); 
							break;
						default:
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

		public void GraphBoolean(UserEquation equation, GraphicsContext g, Color color, bool quickly){
			using (var parameter = XYEvaluationParameter.GetOrCreate()) {
				var function = equation.BoolFunction(parameter);
				var hasFunction = function != null;
				if (hasFunction) {
					// Inequality fills use their own steps, 8 while dragging and 2 otherwise,
					// independent of the function tradeoff.
					var dx = quickly ? 8 : 2;
					PlotBoolean(function, g, color, dx);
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
				// A point that maps to the null point breaks the path: the next valid point starts
				// a new subpath with MoveTo, so gaps are never bridged by a line.
				foreach (var point in points) {
					var trans = info.ToScreen(point);
					var valid = !trans.IsNullPoint();
					if (valid) {
						if (toggle) {
							g.LineTo(trans);
							// Only an actual LineTo counts as drawn; isolated single points do not
							// earn the equation a label.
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
			using (var parameter = XYEvaluationParameter.GetOrCreate (0, 0)) {
				var defaultName = equation.DefaultDisplayName;

				var graphInfo = GraphInfo;
				var functionFunction = equation.BivarFunction(parameter);
				if (functionFunction != null) {
					g.SetColor(color);
					var graphInCoordSpace = GraphInfo.CoordSpaceFrame;
					var cachePlots = CachePlots;
					// Implicit plots are cached per equation in the screen context so that a
					// redraw can update the previous plot instead of rebuilding it; CachePlots is
					// null once the context has been collected, which would fail here.
					var plot = cachePlots.GetValueOrDefault (equation);
					if (plot == null) {
						plot = new CoordSpacePlot (equation, graphInCoordSpace, 40, 40);
						cachePlots [equation] = plot;
					} else {
						var ct = equation.ContinuityType ();
						// Constant lines are accepted in the update unless the equation may be
						// discontinuous in its variable.
						var constantLinesAreOK = (ct != ContinuityType.VariableMaybeNotContinuous);
						plot.Update (functionFunction, graphInCoordSpace, 40, 40, quickly, constantLinesAreOK);
					}
					var strokeWidth = Settings.GS.GraphedFunctionStrokeWidth;
					SetStrokeWidth(g, strokeWidth, equation);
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

		private FunctionPlotter CreateFunctionPlotter() {
			var graphInfo = GraphInfo;
			var plotter = new FunctionPlotter (graphInfo);
			return plotter;
		}

		public void PlotPolar(Func<double, double> rFunc, GraphicsContext g, Color color, float dThetaFactor) {
			var plotter = CreateFunctionPlotter();
			var settings = Settings.GS.PolarGraphSettings;
			var startTheta = settings.StartTheta;
			var endTheta = settings.EndTheta;
			var nIntervals = settings.NIntervals;
			// The interval count is divided by the speed factor, e.g. 1000 intervals at factor 2
			// plot 500 segments; the cast truncates toward zero.
			plotter.PlotPolar(g, rFunc, startTheta, endTheta, (int)(nIntervals / dThetaFactor), color);
		}


		public void PlotParametric(Func<double, double> xFunc, Func<double, double> yFunc, GraphicsContext g, Color color, float dtFactor) {
			var plotter = CreateFunctionPlotter();
			var settings = Settings.ParametricGS;
			var tStart = settings.TStart;
			var tEnd = settings.TEnd;
			var nIntervals = settings.NIntervals;
			plotter.PlotParametric(g, xFunc, yFunc, tStart, tEnd, (int)(nIntervals /dtFactor), color);
		}

		public void PlotBoolean(Func<double, double, bool> function, GraphicsContext g, Color color, int dx){
			var plotter = CreateFunctionPlotter();
			var backgroundType = BackgroundType;
			plotter.PlotBoolean(g, function, dx, color, backgroundType);
		}

		private void RemoveTraceLine(){
			var traceLine = TraceLine;
			if (traceLine != null) {
				var nativeParent = this.GetNativeContainerElement(false);
				nativeParent.RemoveNativeChild(traceLine);
				TraceLine = null;
			}
		}

		public void UpdateTraceLabelsAndCircles(float screenX, double mathX) {
			var info = GraphInfo;
			var traceXModel = new UserEquationTraceXModel(info, screenX, mathX);
			var xText = traceXModel.XText;
			var font = GetGraphLabelFont();
			var axesColor = GetAxesColor();
			var attXText = new AttributedString (xText, font, axesColor);
			var name = new List<AttributedString> { attXText };
			var graphType = GraphType;
			var equations = StaticUserExpressions.EquationsForGraphType(graphType);
			var nEquations = equations.Count;

			var line = TraceLine;
			var circles = line.Circles;
			// Circles are rebuilt on each move so that equations switched off or failing to
			// compile leave no stale marker.
			circles.Clear();
			for(int i = 0; i < nEquations; ++ i) {
				var equation = equations [i];
				// Trace uses IsOn, not ShouldGraph as drawing does, to pick which equations get a
				// circle and a readout.
				var isOn = equation.IsOn;
				if (isOn) {
					using (var parameter = NonCheckingUnivariateEvaluationParameter.GetOrCreate(0)) {
						var function = equation.Function(parameter, true);
						if (function != null) {
							var eqTraceModel = new UserEquationTraceModel (equation, info, mathX);
							var eqLabelText = eqTraceModel.LabelText;
							var color = StaticUserExpressions.UserEquationColor (i);
							var attLabelText = new AttributedString (eqLabelText, font, color);
							name.Add (attLabelText);
							var eqScreenY = eqTraceModel.ScreenY;
							var circleModel = new GraphTraceElementCircleModel (eqScreenY, color);
							circles.Add (circleModel);
						}
					}
				}
			}

			LabelGraph(name);
		}

		public void ArrangeTraceLine(float screenX, double mathX){
			var line = TraceLine;
			if (line != null) {
				line.ClearLayout();
				var mySize = Arranged.Size;
				line.Measure(mySize);
				var width = line.Measured.Width;
				var height = mySize.Height;
				// The trace line is centred on the touch x and spans the full height of the graph.
				var frame = new RectangleF(screenX - width/2, 0, width, height);
				line.Arrange(frame);
				UpdateTraceLabelsAndCircles (screenX, mathX);
			}
		}

		public void SetupTraceLineAt(float screenX, double mathX){
			var line = TraceLine;
			if (line == null) {
				line = new GraphTraceElement ();
				TraceLine = line;
				// A new line is arranged before being added to the native container so that it
				// first appears at the touched place.
				ArrangeTraceLine (screenX, mathX);
				var nativeParent = this.GetNativeContainerElement(true);
				nativeParent.AddNativeChild (line);
			} else {
				ArrangeTraceLine (screenX, mathX);
				line.Invalidate ();
			}
		}

		/// <summary>
		/// Searches look within 0.2 inch of the touch on each side, in pixels.
		/// </summary>
		public static int SearchMaxDX => Screen.MainScreen.ScreenInches(0.2f);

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
			var searchRadiusPx = SearchMaxDX;
			var dx = info.XStep;
			// The search window is clipped to the screen, e.g. a touch at x 10 with radius 40
			// searches from pixel 0 to 50.
			var x1 = Math.Max(x - searchRadiusPx, 0);
			var x2 = Math.Min(x + searchRadiusPx, info.WidthOnScreen);
			var mathX1 = info.ToMathX(x1);
			var mathX2 = info.ToMathX(x2);
			var result = NumericalMath.SearchForMinMax (mathX1, mathX2, info.YMin, info.YMax, equations, center, dx);
			return result;
		}

		public void HandleTraceTouches(List<PointF> locationsOfSortedTouches) {
			var count = locationsOfSortedTouches.Count;
			// Only single-finger touches move the trace; multi-touch is swallowed while in trace
			// or search modes and does not pan.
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
				// A NaN result means nothing was found; the trace line then stays at the touched x
				// rather than jumping.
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
		/// In every mode except Default, touches drive the trace or search and never reach the pan
		/// handler.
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

		public override bool TouchesBegan(List<PointF> locationsOfSortedTouches){
			var handled = HandleUnclassifiedTouches(locationsOfSortedTouches);
			if (handled) {
				return true;
			}
			var th = TouchHandler;
			var result = th.TouchesBegan(locationsOfSortedTouches);
			return result;
		}

		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches){
			var handled = HandleUnclassifiedTouches(locationsOfSortedTouches);
			if (handled) {
				return true;
			}
			var th = TouchHandler;
			bool shouldRedraw;
			var result = th.TouchesMoved(locationsOfSortedTouches, out shouldRedraw);
			if (shouldRedraw) {
				// Drags redraw with the coarser step chosen by SpeedTradeoff; TouchesEnded clears
				// this flag and forces the full-detail redraw.
				ShouldDrawQuickly = true;
				Invalidate();
			}
			return result;
		}

		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches) {
			var handled = HandleUnclassifiedTouches(locationsOfSortedTouches);
			if (handled) {
				return true;
			}
			var th = TouchHandler;
			bool needsInvalidation;
			var result = th.TouchesEnded(locationsOfSortedTouches, out needsInvalidation);
			var prevDx = SpeedTradeoff.PrevDX;
			// A fast drag leaves the last frame at a coarse step (PrevDX above 1) or flagged
			// quick, so one more invalidate redraws it at full detail; ShouldDrawQuickly is
			// cleared after so that redraw uses dx 1.
			if (needsInvalidation || (float)prevDx > 1 || ShouldDrawQuickly) {
				Invalidate();
			}
			ShouldDrawQuickly = false;
			return result;
		}

		public override void TouchesCancelled(List<PointF> locationsOfSortedTouches){
			var th = TouchHandler;
			bool needsInvalidation;
			th.TouchesCancelled(locationsOfSortedTouches, out needsInvalidation);
		}

		public enum GraphElementMode {
			MinMax

			, Default, Trace, Roots, Intersections
		}
	}
}
