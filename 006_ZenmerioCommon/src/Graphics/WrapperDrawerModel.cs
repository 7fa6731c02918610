/*
 * Wraps another drawer model and forwards text, drawing, measuring, styling and remeasuring to it,
 * so the wrapped model's type decides which drawer the family picks. Subclasses override the
 * virtual members to change part of that behavior, as RestyledDrawerModel does for the style
 * sheet.
 */
using Zenmerio.Common.Graphics.Expressions;
using System.Drawing;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
	public class WrapperDrawerModel : IDrawerModel, IStylable, IGetParent<IStylable>, IGetAccessibilityInfo, IGetText
	{
		public IDrawerModel InnerModel { get; set; }

		public WrapperDrawerModel(IDrawerModel innerModel)
		{
			InnerModel = innerModel;
		}

		/// <summary>
		/// Explicit implementation, so a wrapper seen as IGetParent&lt;IStylable&gt; reports no
		/// parent.
		/// </summary>
		IStylable IGetParent<IStylable>.GetParent() => null;

        public string GetText()
        {
			return InnerModel.GetText();
        }

        public virtual bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
        {
            return InnerModel.ResolveDraw(g, rect, drawer);
        }

		public virtual RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
		{
			return InnerModel.ResolveGetDrawingBounds(available, drawer);
		}

		public virtual SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
        {
            return InnerModel.ResolveDoUnadjustedMeasure(available, drawer);
        }

		/// <summary>
		/// The inner model must implement IGetAccessibilityInfo, otherwise the cast throws
		/// InvalidCastException.
		/// </summary>
		public virtual AccessibilityInfo GetAccessibilityInfo(bool tryHard = false) => ((IGetAccessibilityInfo)InnerModel).GetAccessibilityInfo(tryHard);
		
        public virtual IDrawerModel GetScaledDrawerModel(float scale)
        {
            // Uses this wrapper's current sheet, so scaling a restyled model magnifies its
            // override. Each call adds another wrapper layer rather than changing this one.
            var innerStyle = GetStyleSheet();
			var model = StyleSheets.Magnifying(scale, innerStyle);
			return new RestyledDrawerModel(this, model);
        }

		public virtual bool IsText() => InnerModel.IsText();
		public virtual void SetStyleSheet(IStyleSheet sheet) => InnerModel.SetStyleSheet(sheet);
		public virtual IStyleSheet GetStyleSheet() => InnerModel.GetStyleSheet();

        public SizeF ResolveRemeasure(SizeF initialMeasuredSize, SizeF containerArrangingSize)
        {
            return InnerModel.ResolveRemeasure(initialMeasuredSize, containerArrangingSize);
        }
    }
}
