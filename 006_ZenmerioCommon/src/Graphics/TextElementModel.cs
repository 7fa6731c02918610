using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// A piece of text drawn in the font, colour and alignment its style sheet gives.
	/// </summary>
	public class TextElementModel : DrawerModel, IGetText
	{
		public TextElementModel(string text)
		{
			Text = text;
		}

		public string Text { get; set; }

		/// <summary>
		/// How far text may shrink to stay on one line before it wraps; NaN leaves it to the
		/// style sheet.
		/// </summary>
		public float SingleLineShrinkRatio { get; set; } = float.NaN;

		/// <summary>
		/// The label of a settings row for the given key text, in the settings list style.
		/// </summary>
		public static TextElementModel FromSettingsKey(string key)
		{
			return TextElementModels.SettingsPieceElementModel(key);
		}

		public override string GetText() => Text;

		public override bool IsText() => true;

		public override bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DrawImplementation(g, rect, this);
		}

		public override SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DoUnadjustedMeasureImplementation(available, this);
		}

		public override RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).GetDrawingBoundsImplementation(available, this);
		}

		public override string ToString() => "TextElementModel \"" + Text + "\"";
	}
}
