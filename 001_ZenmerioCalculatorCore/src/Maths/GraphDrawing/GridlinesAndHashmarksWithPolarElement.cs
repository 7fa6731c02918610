/*
 * Adds polar-grid styling to the gridline element: alpha, label offset and colours for polar
 * circles and radial lines. These are derived from the gridline alpha, the axes colour and the
 * background type in the graph settings.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
	public abstract class GridlinesAndHashmarksWithPolarElement : GridlinesAndHashmarksElement, IGridlinesAndHashmarksWithPolar
	{
		public GridlinesAndHashmarksWithPolarElement(IElement parent, IGetWindowModel getStore, Func<GraphSettings> gs, GraphInfo info, double maxHashmarks)
			: base(parent, getStore, gs, info, maxHashmarks)
		{
		}

		public int PolarWebAlpha
		{
			get
			{
				// Half again the importance-1 gridline alpha, capped at 255; for example 100 gives
				// 150, and 200 gives 300, which is capped to 255.
				return Math.Min((int)(1.5f * GridlineAlpha(1)), 255);
			}
		}

		public float GetPolarLabelDR(CommonFont font)
		{
			// The label offset grows with font size; a 10-point font gives 21.
			return 2.1f * (font.GetPointSize());
		}

		public Color GetPolarLineLabelColor()
		{
			return Color.Brown;
		}

		public Color GetPolarCircleColor()
		{
			int alpha = PolarWebAlpha;
			GraphBackgroundType bt = GetGraphSettings().BackgroundType;
			Color back;
			switch (bt)
			{
			case GraphBackgroundType.White:
				back = Color.FromArgb(alpha, 0, 0, 102);
				break;
			case GraphBackgroundType.Black:
				back = Color.FromArgb(alpha, 179, 179, 255);
				break;
			// Only the White and Black backgrounds have a circle colour; any other background type
			// throws.
			default:
				throw new BreakingException();
			}
			return back;
		}

		public Color GetPolarRadialLineColor()
		{
			int alpha = PolarWebAlpha;
			Color fore = GetAxesColor();
			Color polarRadialLine = Color.FromArgb(alpha, fore);
			return polarRadialLine;
		}
	}
}
