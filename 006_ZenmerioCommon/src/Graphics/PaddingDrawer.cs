/*
 * Wraps another drawer with padding around it. The padding is read through PaddingGetter on every
 * call, so it can change between calls.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class PaddingDrawer : Drawer
	{
		public Func<ThicknessF> PaddingGetter { get; set; }

		public ThicknessF GetPadding() => PaddingGetter();

		/// <summary>
		/// Replaces any getter, such as the live lookup built in Drawers, with a fixed value.
		/// </summary>
		public void SetPadding(ThicknessF padding)
		{
			PaddingGetter = () => padding;
		}
		public IDrawer InnerDrawer { get; set; }

		public PaddingDrawer(IDrawer innerDrawer, Func<ThicknessF> paddingGetter)
		{
			InnerDrawer = innerDrawer;
			PaddingGetter = paddingGetter;
		}

		void DrawDebugRectangle(GraphicsContext g, RectangleF debugRect)
		{
			g.DrawAndFillRectangle(debugRect, 1, Color.Yellow, Color.Yellow);
		}

		public override bool Draw(GraphicsContext g, RectangleF rect, IDrawerModel model)
		{
			var padding = GetPadding();
			var done = InnerDrawer.Draw(g, rect.Inset(padding), model);
			return done;
		}

		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable, IDrawerModel model)
		{
			var padding = GetPadding();
			var paddingSize = padding.LinearSize();
			// Example: an available size of 100×50 with a padding whose linear size is 20×10 gives
			// the inner drawer 80×40, and an inner result of 60×30 comes back as 80×40.
			var subjectMeasure = internalAvailable.Minus(paddingSize);
			var innerMeasure = InnerDrawer.DoUnadjustedMeasure(subjectMeasure, model);
			return innerMeasure.Plus(paddingSize);
		}

		public override RectangleF GetDrawingBounds(RectangleF available, IDrawerModel model)
		{
			var padding = GetPadding();
			// The inner bounds are found inside the inset rectangle, then grown back out by
			// insetting with the negated padding.
			return InnerDrawer.GetDrawingBounds(available.Inset(padding), model).Inset(padding.Times(-1, false));
		}
	}

}
