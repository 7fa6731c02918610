/*
 * A base for drawable models. Drawing, measuring and bounds are abstract and take the FamilyDrawer
 * that calls them, which passes itself. The base stores a style sheet and supplies defaults for
 * text, accessibility, remeasuring, scaling and the style parent.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public abstract class DrawerModel : IDrawerModel
    {
		public abstract bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer);

		public abstract SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer);

		public abstract RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer);

		public abstract bool IsText();

		public virtual SizeF ResolveRemeasure(SizeF initialMeasuredSize, SizeF containerArrangingSize) => initialMeasuredSize;

		public virtual string GetText() => null;

        public virtual AccessibilityInfo GetAccessibilityInfo(bool tryHard = false) => AccessibilityInfos.Label(GetText(), true);

        public IDrawerModel GetDrawerModel() => this;

		private IStyleSheet _StyleSheet { get; set; }
		public void SetStyleSheet(IStyleSheet sheet) => _StyleSheet = sheet;
		public virtual IStyleSheet GetStyleSheet() => _StyleSheet;
		/// <summary>
		/// Takes only otherModel's style sheet reference, so both models share one sheet object.
		/// </summary>
		public DrawerModel(DrawerModel otherModel) => SetStyleSheet(otherModel.GetStyleSheet());

		public DrawerModel() { }

		public virtual IDrawerModel GetScaledDrawerModel(float scale)
		{
			return null;
		}

		public virtual IDrawerModel GetDrawerModelParent() => null;
		/// <summary>
		/// Through IGetParent&lt;IStylable&gt;, the style parent is whatever GetDrawerModelParent
		/// returns, which is null unless overridden.
		/// </summary>
		IStylable IGetParent<IStylable>.GetParent() => GetDrawerModelParent();
	}

	public static class IDrawerModelAdditions
    {
        public static IDrawerElement GetElement(this IDrawerModel model, IElement parent, IDrawer drawer)
        {
            return DrawerElements.FromModel(parent, model, drawer);
        }

        public static RectangleF ResolveDoMeasureIncludingPadding(this IDrawerModel model, SizeF available, FamilyDrawer drawer)
        {
            // The size comes unpadded; Inset with the padding multiplied by -1 then applies the
            // padding outward around that rectangle.
            var myMeasured = model.ResolveDoUnadjustedMeasure(available, drawer);
            var padding = model.GetPaddingViaSS();
            return myMeasured.ToRectangleF().Inset(padding.Times(-1));
        }
    }
}
