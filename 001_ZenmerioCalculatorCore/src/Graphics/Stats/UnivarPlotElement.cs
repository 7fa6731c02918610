using System.Drawing;
using Zenmerio.Calculator.Core.Graphing;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Stats
{
	/// <summary>
	/// A plot of the one dataset column the univariate plot settings pick (histogram, box and
	/// whisker plot). The graph info is made from the data and the arranged size at each draw.
	/// </summary>
	public abstract class UnivarPlotElement : GraphInfoElement
	{
		protected UnivarPlotElement(IElement parent, IGetWindowModel context, DatasetAndFriends friends)
			: base(parent, context, () => context.GetGraphSettingsViaWM(), null)
		{
			DataAndFriends = friends;
		}

		public DatasetAndFriends DataAndFriends { get; set; }

		/// <summary>
		/// Named in the text shown when there is nothing to plot.
		/// </summary>
		public abstract string GetPlotName();

		protected abstract bool HasData();

		public abstract GraphInfo CreateGraphInfo();

		public abstract void DrawPlotContent(GraphicsContext g);

		public GraphBackgroundType BackgroundType
		{
			get
			{
				return GetGraphSettings().BackgroundType;
			}
		}

		public override Color GetBackgroundColor()
		{
			return BackgroundType.SuggestedBackgroundColor();
		}

		/// <summary>
		/// Room kept below the x axis for its hashmarks and their labels: the mark, the gap to the
		/// label, one line of label text and as much again below it.
		/// </summary>
		public float GetVerticalPixelsBelowXAxisAbovePadding()
		{
			var font = CalculatorFonts.StatPlotContentFont();
			var ts = WJOperatingSystem.TS;
			float lineHeight = ts.Ascent(font) + ts.Descent(font);
			float mark = Screen.MainScreen.ScreenCM(0.2f);
			float ret = 2 * (mark + lineHeight);
			return ret;
		}

		public override void LocalDraw(GraphicsContext g)
		{
			var size = this.InternalArrangedSize();
			// Nothing to scale to before the first layout.
			if (size.Width <= 0 || size.Height <= 0)
			{
				return;
			}
			if (HasData())
			{
				GraphInfo = CreateGraphInfo();
				DrawPlotContent(g);
			}
			else
			{
				DrawNoDataText(g);
			}
		}

		protected void DrawNoDataText(GraphicsContext g)
		{
			var attString = new AttributedString("To draw a " + GetPlotName() + ", we need data!  You can enter some on the data tab.",
				CalculatorFonts.StatPlotContentFont(), Color.Red,
				HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Center);
			float inset = Screen.MainScreen.ScreenCM(0.15f, true);
			RectangleF innerRect = this.Bounds().Inset(inset);
			if (innerRect.Width > 0)
			{
				g.DrawTextFoo(attString, innerRect);
			}
		}
	}
}
