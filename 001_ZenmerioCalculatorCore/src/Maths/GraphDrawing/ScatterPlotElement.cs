/*
 * Draws a bivariate scatter plot from the window model's dataset: gridlines and hashmarks, one
 * filled dot per point, an optional trend-guess curve and a regression curve, then labels.
 * LocalDraw chooses between this plot and a no-data message by whether any points exist. Touches
 * go to a move-and-zoom handler; while a move changes the view, ShouldDrawQuickly is set so that
 * draws use Far gridline spacing, and a touch end clears it and requests a full redraw. The label
 * holder is made in the constructor and arranged at the top-left corner.
 */
using System.Collections.Generic;
using System;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Graphics.Native;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
	internal partial class ScatterPlotElement : GridlinesAndHashmarksElement, ILabeledGraphElement
	{
		/// <summary>
		/// Ignores the graph settings, so DoMeasure always passes the None mode to
		/// AdjustMaxYForSameScale for this plot.
		/// </summary>
		public override ScaleAdjustmentMode GetScaleAdjustmentMode()
		{
			return ScaleAdjustmentModes.None;
		}

		public DatasetAndFriends DatasetAndFriends
		{
			get
			{
				return this.GetDatasetStoreViaWM().DatasetAndFriends;
			}
		}

		/// <summary>
		/// Whether there are any points to plot.
		/// </summary>
		/// <returns></returns>
		public bool HasData()
		{
			// Fetches the points anew on each call; a full draw fetches them again in
			// DrawScatterPlotPoints.
			return GetBivarPlotPoints().Count > 0;
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			ArrangeLabelHolder(true);
		}

		/// <summary>
		/// The delegate captures gs, so GetGraphSettings returns this same object for the element's
		/// lifetime.
		/// </summary>
		public ScatterPlotElement(IElement parent, IGetWindowModel getModel, GraphSettings gs,
			GraphInfo info, double maxHashmarks = 7.5)
			: base(parent, getModel, delegate { return gs; }, info, maxHashmarks)
		{
			TouchHandler = GraphTouchHandlers.MoveAndZoom();
			CreateLabelHolder();
		}

		public IGraphTouchHandler TouchHandler { get; set; }

		/// <summary>
		/// Set while a touch moves the plot, so the drawing in between is the quick one.
		/// </summary>
		public bool ShouldDrawQuickly { get; set; }

		public GraphLabelHolderElement GraphLabelHolder { get; set; }

		public void CreateLabelHolder()
		{
			var labels = new GraphLabelHolderElement(this);
			labels.SetPadding(ThicknessF.ProportionalThicknessCM(0.12f, 0.20f));
			GraphLabelHolder = labels;
		}

		public SizeF GetLabelHolderMaxSize(SizeF mySize)
		{
			return mySize;
		}

		public override GridlineSpacing GridlinesTypeForDrawType(bool quickDraw)
		{
			// With Far spacing, GridlinesPerHashmark gives 1. With Close spacing and Default marks
			// it gives 4 when input125 mod 3 is 1, and 5 otherwise.
			GridlineSpacing ret = quickDraw ? GridlineSpacing.Far : GridlineSpacing.Close;
			return ret;
		}

		public List<PointD> GetBivarPlotPoints()
		{
			return DatasetAndFriends.GetBivarPlotPoints(this);
		}

		public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
		{
			bool ignored;
			return TouchHandler.TouchesBegan(locationsOfSortedTouches, out ignored, this);
		}

		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
		{
			bool changed;

			// The handler sets changed when the view was altered, and only then is the quick
			// redraw requested.
			bool ret = TouchHandler.TouchesMoved(locationsOfSortedTouches, out changed, this);
			if (changed)
			{
				ShouldDrawQuickly = true;
				//We invalidate more, since we want to be careful.
				Invalidate(InvalidationType.FrameBackgroundDraw);
			}
			return ret;
		}

		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
		{
			bool changed;
			bool ret = TouchHandler.TouchesEnded(locationsOfSortedTouches, out changed, this);
			// A leftover quick state forces one full redraw even if the end itself changed
			// nothing. The flag is cleared first, so that redraw uses Close spacing.
			if (changed || ShouldDrawQuickly)
			{
				ShouldDrawQuickly = false;
				//We invalidate more, since we want to be careful.
				Invalidate(InvalidationType.FrameBackgroundDraw);
			}
			return ret;
		}

		public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
		{
			bool ignored;
			// The changed result is not read here, so no redraw is requested and ShouldDrawQuickly
			// keeps its value.
			TouchHandler.TouchesCancelled(locationsOfSortedTouches, out ignored);
		}

		public float GetDotRadius()
		{
			float rCM = GetBivarPlotSettings().DotRadiusCM();
			// Converts the dataset's dot radius from centimetres to screen units.
			return Screen.MainScreen.ScreenCM(rCM, false);
		}

		public void DrawScatterPlotPoints(GraphicsContext g)
		{
			var pts = GetBivarPlotPoints();
			GraphInfo info = GraphInfo;
			// Every dot uses the colour that UserEquationColor gives for index 0, with no window
			// model passed.
			var color = UserExpressionStore.UserEquationColor((IGetWindowModel)null, 0);
			float r = GetDotRadius();
			foreach (var v in pts)
			{
				// Maps each data point from graph coordinates to a screen position through the
				// current GraphInfo.
				var pt = info.ToScreen(v);
				g.DrawFilledCircle(pt.X, pt.Y, r, color);
			}
		}

		public void LocalDraw(GraphicsContext g, bool quickly)
		{
			// Order matters: the grid and hashmarks go down first, and dots and curves go over
			// them. Hashmark labels and graph labels come last. The trend guess runs before the
			// regression, so the regression label, inserted at index 0, comes first.
			var drawer = new GraphGridlinesAndHashmarksDrawer((GridlinesAndHashmarksElement)this);
			drawer.Draw(g, true, true, quickly, HashmarkType.Default, this, this);
			DrawScatterPlotPoints(g);
			var allLabels = new List<List<IExpressionUIState>>();
			DrawTrendGuess(g, allLabels);
			DrawRegression(g, allLabels);
			drawer.LabelMarks(g, RectangleFAdditions.NaN);
			drawer.Reset();
			this.DrawGraphLabels(g);
		}

		protected RectangleF GetNoDataRect()
		{
			float fractionOfADim = Screen.MainScreen.ScreenCM(0.15f, true);
			RectangleF containerRect = this.Bounds();
			RectangleF innerRect = containerRect.Inset(fractionOfADim);
			return innerRect;
		}

		protected void DrawNoDataText(GraphicsContext g)
		{
			string text = "scatter plot";
			var attString = new AttributedString("To draw a " + text + ", we need data!  You can enter some on the data tab.",
				CalculatorFonts.StatPlotContentFont(), Color.Red,
				HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Center);
			RectangleF innerRect = GetNoDataRect();
			// Skips the text when the inset rectangle has no positive width, as for an element too
			// narrow for the 0.15 cm margin.
			if (innerRect.Width > 0)
			{
				g.DrawTextFoo(attString, innerRect);
			}
		}

		public void ArrangeLabelHolder(bool ignored)
		{
			var holder = GraphLabelHolder;
			float x = 0;
			float y = 0;
			RectangleF mightBeResults;
			SizeF availableSpaceSize = Arranged.Size;
			// The holder is measured against the whole arranged size and placed at the origin at
			// its measured size.
			holder.Measure(availableSpaceSize);
			SizeF size = holder.Measured;
			mightBeResults = new RectangleF(x, y, size.Width, size.Height);
			holder.Arrange(mightBeResults);
		}

		public int GetMaxLabels()
		{
			return 2;
		}

		public CommonFont GetGraphLabelFont()
		{
			return CalculatorFonts.DefaultGraphLabelFont();
		}

		public AttributedString CreateGraphLabelAsText(string text, Color color)
		{
			return new AttributedString(text, GetGraphLabelFont(), color, (AttributeCollection)null);
		}

		private DatasetBivarPlotSettings GetBivarPlotSettings()
		{
			return DatasetAndFriends.BivarPlotSettings;
		}

		protected TokenExpression GetRegressionExpression()
		{
			var points = GetBivarPlotPoints();

			var settings = GetBivarPlotSettings();
			RegressionType type = settings.RegressionType;
			int deg = settings.RegressionPolynomialDegree;
			// The regression type and degree come from the dataset settings. DrawRegression treats
			// a null or empty expression as no regression.
			return type.GetRegressionTokenExpression(deg, points);
		}

		protected void DrawRegression(GraphicsContext g, List<List<IExpressionUIState>> graphLabels)
		{
			var regression = GetRegressionExpression();
			string regressionString = null;

			if (!regression.IsNullOrEmpty())
			{
				var regLineStyle = this.GetLineStyle(0);
				float regWidth = 1;
				// The expression is turned into an evaluator once. Each call of regFunc sets x in
				// its own disposable parameters and evaluates it.
				var regressionEvaluator = ExpressionEvaluator.EvaluateFunctionExpression(regression, EvaluationContexts.NullComplaining(this));
				Func<double, double> regFunc = delegate (double x)
				{
					using (var p = EvaluationParameters.NonChecking())
					{
						p.Setup(x);
						return regressionEvaluator(p);
					}
				};
				// Applies the regression line style to g; regWidth is passed as PlotFunction's dx
				// argument.
				regLineStyle.PrepareGraphicsContext(g, null);
				PlotFunction(regFunc, g, regWidth);
				CommonFont labelFont = GetGraphLabelFont();
				string myString = regression.GetDisplayString(this);
				regressionString = myString;
				var label = ExpressionUIStateLists.Constant("y=" + myString);
				label.SetStyleSheet(CalculatorStyleSheets.GraphLabelStyleSheet(regLineStyle.StrokeColor, (int)labelFont.GetPointSize()));
				// Placed ahead of the trend-guess label, which DrawTrendGuess added earlier.
				graphLabels.Insert(0, label);
			}
			// Runs whether or not a regression exists, so the trend label gathered earlier is
			// passed on in either case.
			this.PrepareGraphLabels(graphLabels);
			// Gets null when there is no regression.
			GraphLabelHolder.SetCopyText(regressionString);
		}

		protected void DrawTrendGuess(GraphicsContext g, List<List<IExpressionUIState>> labels)
		{
			var trendStyle = this.GetLineStyle(1);
			// The style is applied to g before IsOn is checked, so it is set even when no trend is
			// drawn.
			trendStyle.PrepareGraphicsContext(g, null);
			UserEquation trend = GetBivarPlotSettings().TrendGuess;
			if (trend.IsOn)
			{
				TokenExpression trendGuess = trend.Expression;
				using (var vars = EvaluationParameters.NonChecking())
				{
					// The function is plotted inside the using block, while vars is not yet
					// disposed.
					var trendFunc = trendGuess.EvaluateToFunction(this, vars, true);
					PlotFunction(trendFunc, g, 1);
				}
				string myString = trendGuess.GetDisplayString(this);

				// An empty display string gets no label, though the curve has already been drawn.
				if (myString.Length > 0)
				{
					var trendLabel = ExpressionUIStateLists.Constant("y=" + myString);
					CommonFont labelFont = GetGraphLabelFont();
					trendLabel.SetStyleSheet(CalculatorStyleSheets.GraphLabelStyleSheet(trendStyle.StrokeColor, (int)labelFont.GetPointSize()));
					labels.Add(trendLabel);
				}
			}
		}

		public override void LocalDraw(GraphicsContext g)
		{
			if (HasData())
			{
				bool drawQuickly = ShouldDrawQuickly;
				LocalDraw(g, drawQuickly);
			}
			else
			{
				DrawNoDataText(g);
			}
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			// No default children; the label holder is created separately in the constructor.
			yield break;
		}
	}
}
