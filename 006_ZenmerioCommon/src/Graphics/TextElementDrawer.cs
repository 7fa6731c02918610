using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Draws a TextElementModel in its style sheet's font, colour and alignment, shrinking the
	/// font (down to the single-line shrink ratio, then wrapping) when the text does not fit.
	/// </summary>
	public class TextElementDrawer : ModelDrawer<TextElementModel>
	{
		AttributedString _WorkString { get; set; }

		float ShrinkRatio(TextElementModel model)
		{
			var ratio = model.SingleLineShrinkRatio;
			if (float.IsNaN(ratio))
			{
				ratio = model.GetSingleLineTextShrinkRatioViaSS();
			}
			return float.IsNaN(ratio) ? 1 : ratio;
		}

		AttributedString AttributedText(TextElementModel model)
		{
			_WorkString = AttributedStrings.CreateOrUpdate(model.Text ?? "", model.GetFontViaSS(), model.GetTextColorViaSS(),
				model.GetHorizontalAlignmentViaSS(), model.GetVerticalAlignmentViaSS(), _WorkString);
			return _WorkString;
		}

		/// <summary>
		/// The text's size at its full font, wrapped at the available width, no wider than it.
		/// </summary>
		public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, TextElementModel model)
		{
			var s = AttributedText(model);
			var maxWidth = internalAvailable.Width.IsFinite() ? internalAvailable.Width : float.NaN;
			var size = TextSizing.Current.BoundingSize(s, false, maxWidth);
			if (!float.IsNaN(maxWidth) && size.Width > maxWidth)
			{
				size.Width = maxWidth;
			}
			return size;
		}

		public override bool DrawImplementation(GraphicsContext g, RectangleF rect, TextElementModel model)
		{
			var s = AttributedText(model);
			if (s.IsEmpty())
			{
				return true;
			}
			s.ComputeDrawingFontSize(rect.Size, 1, ShrinkRatio(model));
			var x = rect.ProportionalX(s.GetHorizontalAlignment().Multiplier());
			var y = rect.ProportionalY(s.GetVerticalAlignment().Multiplier());
			g.DrawTextFromPoint(s, x, y, rect.Width);
			return true;
		}
	}
}
